/*
 * Shows the update-on-connect form and returns the user's response. The localized texts are
 * prepared once in the constructor and handed to each new form. OpenWindow creates a fresh form
 * from the view factory, subscribes to its close event, passes the texts and shows it. Closing the
 * form drops the reference to it.
 */
using PolyWorksObmeVo.Controller.Factory;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;
using System;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class UpdateOnConnectController : IUpdateOnConnectController
    {
        private IUpdateOnConnectForm Form { get; set; }
        private UpdateOnConnectFormLangModel LangModel { get; set; }
        private IViewFactory Factory { get; set; }

        public UpdateOnConnectController(IViewFactory factory)
        {
            Factory = factory;
            LangModel = PrepareLangModel();
        }

        [ExcludeFromCodeCoverage]
        public DialogResponse OpenWindow()
        {
            Form = Factory.CreateUpdateOnConnectForm();
            return OnOpen();
        }

        /// <summary>
        /// RegisterEvents must run after OpenWindow has assigned Form, because it subscribes on
        /// that instance.
        /// </summary>
        private DialogResponse OnOpen()
        {
            RegisterEvents();
            Form.SetLangModel(LangModel);
            return Form.ShowForm();
        }

        private void RegisterEvents()
        {
            Form.OnClose += Form_OnClose;
        }

        private void Form_OnClose(object sender, EventArgs e)
        {
            Form = null;
        }

        private UpdateOnConnectFormLangModel PrepareLangModel()
        {
            UpdateOnConnectFormLangModel model = new UpdateOnConnectFormLangModel()
            {
                FormTitle = language.RL0132,
                Message = language.RL0133,
                BtnYes = language.RL0040,
                BtnNo = language.RL0041
            };

            return model;
        }
    }
}
