/*
 * Keeps a window that lists updated pieces by workspace and project. While the window is closed,
 * each ShowUpdatedPieces call starts a new list holding just that project and opens the window.
 * While it is open, the new project's pieces are merged into the list the form shows and redrawn.
 * The form is created once and reused, and WindowIsOpen follows it through the form's close event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.Forms;
using PolyWorksObmeVo.Resources;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;
using PolyWorksObmeVo.Controller.Factory;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class UpdatedPiecesController : IUpdatedPiecesController
    {

        private IUpdatedPiecesForm Form { get; set; }

        private UpdatedProjectModel Model { get; set; }

        /// <summary>
        /// Set by OnOpen and cleared by the form's OnClose; it decides between starting a new list
        /// and merging.
        /// </summary>
        private bool WindowIsOpen { get; set; }

        private IViewFactory ViewFactory { get; set; }

        public UpdatedPiecesController(IViewFactory factory)
        {
            WindowIsOpen = false;
            Form = null;
            ViewFactory = factory;
        }
    
        /// <summary>
        /// This constructor keeps no view factory, so OpenWindow relies on the supplied form.
        /// </summary>
        public UpdatedPiecesController(IUpdatedPiecesForm form)
        {
            WindowIsOpen = false;
            Form = form;
        }

        public void OpenWindow()
        {
            if (Form == null)
            {
                // The form is created once from the current Model, so DrawUpdatedPieces must run
                // before OpenWindow; a form shown again is handed the current Model.
                Form = ViewFactory.CreateUpdatedPiecesForm(Model);
            }
            else
            {
                Form.Model = Model;
            }
            OnOpen();
        }

        private void OnOpen()
        {
            RegisterEvents();
            WindowIsOpen = true;
            Form.SetLangModel(PrepareLangModel());
            Form.ShowForm();
            
        }

        public void ShowUpdatedPieces(UpdatedProject updatedProject)
        {
            // The list shown before the window closed is dropped; the reopened window starts from
            // this project alone.
            if (!WindowIsOpen)
            {
                var pieceList = new List<UpdatedProject>();
                pieceList.Add(updatedProject);
                DrawUpdatedPieces(pieceList);
                OpenWindow();
                return;
            }
            
            // The form's own list is modified in place and then wrapped in a new model.
            var existentUpdatedProject = Form.GetCurrentUpdatedPieces().UpdatedProject;
            
            var updatedProjects = UpdateDataToShow(existentUpdatedProject, updatedProject);

            // Null means no entry has this workspace and project, so the project is added as a new
            // entry.
            if (updatedProjects == null)
            {
                existentUpdatedProject.Add(updatedProject);
                DrawUpdatedPieces(existentUpdatedProject);
                return;
            } 
                
            DrawUpdatedPieces(updatedProjects);
        }

        private void DrawUpdatedPieces(List<UpdatedProject> updatedPieces)
        {
            Model = new UpdatedProjectModel();
            Model.UpdatedProject = updatedPieces;
            if(WindowIsOpen)
            {
                Form.DrawUpdatedPieces(Model);
            }
        }

        /// <summary>
        /// Finds the entry with the same workspace and project names and adds the pieces it lacks:
        /// existing {P1, P2} and new {P2, P3} give {P1, P2, P3}. Except also drops duplicates
        /// within the new pieces. The same list object comes back whether or not pieces were added;
        /// null means no match.
        /// </summary>
        private List<UpdatedProject> UpdateDataToShow(List<UpdatedProject> existentUpdatedProject, UpdatedProject newProjectUpdated)
        {
            int i = 0;
            foreach (var updatedProject in existentUpdatedProject)
            {
                if (newProjectUpdated.WorkspaceName == updatedProject.WorkspaceName && newProjectUpdated.ProjectName == updatedProject.ProjectName)
                {
                    List<string> newPieces = newProjectUpdated.Pieces.Except(updatedProject.Pieces).ToList();
                    if (newPieces.Count > 0)
                    {
                        foreach (string item in newPieces)
                        {
                            existentUpdatedProject[i].Pieces.Add(item);
                        }
                        return existentUpdatedProject;
                    } 
                    else
                    {
                        return existentUpdatedProject;
                    }
                }
                i++;
            }
            return null;
        }

        /// <summary>
        /// Removing first keeps a single subscription when the form is reopened.
        /// </summary>
        private void RegisterEvents() 
        {
            Form.OnClose -= new EventHandler(OnCloseWindow);
            Form.OnClose += new EventHandler(OnCloseWindow);
        }
        
        /// <summary>
        /// The form is not released, so the next OpenWindow reuses it with the current Model.
        /// </summary>
        private void OnCloseWindow(object obj, EventArgs args)
        {
            WindowIsOpen = false;
        }
        
        private UpdatePiecesFormControllerLangModel PrepareLangModel()
        {
            return new UpdatePiecesFormControllerLangModel
            {
                FormTitle = language.RL0116,
                LblTitle = language.RL0009,
                BtnOk = language.RL0016
            };
        }
    }

    public class UpdatePiecesFormControllerLangModel
    {
        public string FormTitle { get; set; }
        public string LblTitle { get; set; }
        public string BtnOk { get; set; }
    }
    
    public class UpdatedProjectModel
    {
        public List<UpdatedProject> UpdatedProject { get; set; }
        public UpdatedProjectModel()
        {
            UpdatedProject = new List<UpdatedProject>();
        }
    }
    
}
