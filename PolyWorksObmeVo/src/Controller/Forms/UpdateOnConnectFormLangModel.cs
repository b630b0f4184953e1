/*
 * Plain container for the title, message and yes/no button texts of the update-on-connect form.
 */
using System;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class UpdateOnConnectFormLangModel
    {
        public String FormTitle { get; set; }
        public String Message { get; set; }
        public String BtnYes { get; set; }
        public String BtnNo { get; set; }
    }
}
