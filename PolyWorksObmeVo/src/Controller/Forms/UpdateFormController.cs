/*
 * Drives the update dialog for a list of project instances. Start builds a form model with one
 * entry per project and its pieces, and Continue hands the instances to the update logic with a
 * fresh cancellation token. The logic reports back through OnUpdate, which refreshes the matching
 * project's pieces and progress, and through OnFinish, which switches the form to its finished
 * layout. IsUpdating and CurrentCancel are shared with the cancel and quit handlers, which either
 * stop a running update or close the form. ShouldDoAutomaticSave and PiecesOutOfRange must be set
 * before Start, which reads them.
 */
using PolyWorksObmeVo.Logic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class UpdateFormController : IUpdateFormController
    {
        public event EventHandler OnClosed;


        #region Properties
        /// <summary>
        /// Defaults to true in Init and is copied into the logic by Start, so changes made after
        /// Start are not passed on.
        /// </summary>
        public bool ShouldDoAutomaticSave { get; set; }

        /// <summary>
        /// Read once, when the form opens, to decide whether to draw the out-of-range warning.
        /// </summary>
        public bool PiecesOutOfRange { get; set; }

        private IUpdateForm Form { get; set; }

        private Logic.UI.Forms.IUpdateFormLogic Logic { get; set; }

        private List<UpdateData> InstancesToUpdate { get; set; }

        private System.Threading.CancellationTokenSource CurrentCancel { get; set; }

        /// <summary>
        /// True from Continue until OnFinish, and it decides whether cancel and quit stop the
        /// update or close the form.
        /// </summary>
        private bool IsUpdating { get; set; }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public UpdateFormController(IUpdateForm form, Logic.Core.IReportWorkbook workbook, Logic.UpdateType type = UpdateType.Workbook)
        {
            // Builds the concrete logic over the workbook with the given update type, which
            // defaults to Workbook.
            Logic.UI.Forms.UpdateFormLogic logic = new Logic.UI.Forms.UpdateFormLogic(workbook) { UpdateType = type };
            this.Init(logic, form, type);
        }

        public UpdateFormController(Logic.UI.Forms.IUpdateFormLogic logic, IUpdateForm form, UpdateType updatetype)
        {
            this.Init(logic, form, updatetype);
        }

        private void Init(Logic.UI.Forms.IUpdateFormLogic logic, IUpdateForm form, UpdateType updatetype)
        {
            this.ShouldDoAutomaticSave = true;            
            this.Logic = logic;
            this.Form = form;
            Logic.OnUpdate += this.Logic_OnUpdate;
            Logic.OnFinish += this.Logic_OnFinish;

            Form.OnContinue += Form_OnContinue;
            Form.OnCancel += Form_OnCancel;
            Form.OnQuit += Form_OnQuit;
        }

        public void Start(List<UpdateData> data)
        {
            this.Logic.ShouldDoAutomaticSave = this.ShouldDoAutomaticSave;
            this.InstancesToUpdate = data;
            this.CurrentCancel = null;
            this.IsUpdating = false;

            // The status column stays hidden until OnFinish shows it, and at first only continue
            // and cancel are visible.
            this.Form.HideStatusColumn = true;

            this.Form.ShowHideCloseButton(false);
            this.Form.ShowHideContinueButton(true);
            this.Form.ShowHideCancelButton(true);
            this.OnOpen();
        }

        public void Activate()
        {
            this.Form.ActivateForm();
        }

        #region  Events & Code Methods 
        private void OnOpen()
        {
            try
            {
                this.Form.Model = this.CreateModel(this.InstancesToUpdate);
                
                // Continue is enabled only when there is something to update. Cancel is always
                // enabled, so a form with an empty list can still be closed.
                if (this.InstancesToUpdate.Count > 0)
                {
                    this.Form.EnableContinue(true);
                    this.Form.EnableCancel(true);
                }
                else
                {
                    this.Form.EnableCancel(true);
                }
                Form.SetLangModel(PrepareLangModel());
                this.Form.Draw();

                if(this.PiecesOutOfRange)
                {
                    Form.DrawWarning();
                }

                this.Form.ShowForm();
            }
            catch (Exception ex)
            {
                // Any failure while building or showing the form is only logged, so the form may
                // not appear.
                Util.Log.LogEntry(ex);
            }
        }

        private UpdateFormModel CreateModel(List<UpdateData> instances)
        {
            UpdateFormModel result = new UpdateFormModel()
            {
                Title = Resources.Language.language.RL0008,
                Projects = new List<UpdateFormProject>()
            };
                        
            foreach(UpdateData instance in instances)
            {
                result.Projects.Add(new UpdateFormProject()
                {
                    Updated = false,
                    Name = instance.ProjectName,
                    Workspace = instance.WorkspaceName,
                    Pieces = this.CreatePiecesModel(instance),
                    UpdatedString = Resources.Language.language.RL0043
                });
            };

            return result;
        }

        private async Task Continue()
        {
            this.IsUpdating = true;
            this.Form.HideStatusColumn = true;
            this.Form.DrawTitle();
            // Resets every project's flag and progress before the run, so a second Continue starts
            // from zero.
            foreach(var projects in Form.Model.Projects)
            {
                projects.Updated = false;
                projects.CurrentProgress = 0;
                projects.TotalProgress = 0;
            }
            Form.DrawProjects();
            // Continue stays disabled until OnFinish enables it again.
            this.Form.EnableContinue(false);
            this.CurrentCancel = new System.Threading.CancellationTokenSource();
            await this.Logic.Start(this.InstancesToUpdate, this.CurrentCancel.Token);
        }

        private void Cancel()
        {
            // Check what kind of event was
            if (this.IsUpdating)
            {
                Form.Model.Title = Resources.Language.language.RL0157;
                Form.DrawTitle();
                this.CurrentCancel.Cancel();
            }
            else
            {
                Form.CloseForm();
            }
        }

        #endregion

        #region Event Handlers

        private async void Form_OnContinue(object sender, EventArgs e)
        {
            try
            {
                await this.Continue();
            }
            catch (Exception ex)
            {
                Util.Log.LogEntry("Error on continue UpdateForm", ex);
            }
        }

        private void Form_OnCancel(object sender, EventArgs e)
        {
            try
            {
                this.Cancel();
            }
            catch (Exception ex)
            {
                Util.Log.LogEntry("Error on cancel UpdateForm", ex);
            }
        }

        private void Form_OnQuit(object sender, IQuitFormEvent e)
        {
            // Check what kind of event was
            if (this.IsUpdating)
            {
                // During an update the quit is refused and turned into a cancel. OnFinish closes
                // the form after the logic stops, and it clears IsUpdating first, so any quit
                // raised after that reaches the OnClosed branch.
                e.CancelQuit();
                this.Cancel();
            }
            else
            {
                // OnClosed passes null event args.
                OnClosed?.Invoke(this, null);
            }
        }

        private List<UpdateFormPiece> CreatePiecesModel(UpdateData data)
        {
            List<UpdateFormPiece> total = new List<UpdateFormPiece>();

            foreach(UpdatePiece piece in data.PiecesToUpdate)
            {
                // A piece counts as updated when PiecesUpdated has an entry with the same Id, and
                // each entry in PiecesToUpdate gets its own row.
                bool updated = data.PiecesUpdated.Exists(e => e.Id == piece.Id);

                total.Add(new UpdateFormPiece()
                {
                    Id = piece.Id,
                    Name = piece.Name,
                    Updated = updated
                });
            }

            return total;
        }

        void Logic_OnUpdate(object sender, UpdateData e)
        {
            try
            {
                // Projects are matched by name only. The first match is updated, and an update for
                // an unknown name changes nothing.
                var currentformproject = this.Form.Model.Projects.FirstOrDefault(p => p.Name == e.Instance.ProjectName);

                if (currentformproject != null)
                {
                    currentformproject.Updated = true;
                    currentformproject.Pieces  = this.CreatePiecesModel(e);
                    // These two values feed UpdateFormProject.ToString, so 3 of 4 shows as 75%.
                    currentformproject.CurrentProgress = e.Progress.IndexProgress;
                    currentformproject.TotalProgress = e.Progress.TotalProgress;
                    Form.DrawProjects();
                }
            }
            catch (Exception ex)
            {
                Util.Log.LogEntry("Error Onupdate event updateform", ex);
            }
            
        }

        void Logic_OnFinish(object sender, EventArgs e)
        {
            try
            {
                // Switches to the finished layout, where only the close button is visible and the
                // status column is shown.
                Form.Model.Title = Resources.Language.language.RL0009;
                Form.EnableCancel(true);
                Form.ShowHideCancelButton(false);
                Form.ShowHideContinueButton(false);
                Form.ShowHideCloseButton(true);
                Form.EnableContinue(true);
                Form.HideStatusColumn = false;
                                
                Form.DrawTitle();
                Form.DrawProjects();
            }
            catch (Exception ex)
            {
                Util.Log.LogEntry("Error OnFinish event updateform", ex);
            }
            finally
            {
                // Runs even if redrawing failed. It marks the run as over, closes the form if the
                // run was canceled, and drops the token source so the next Continue creates its
                // own.
                this.IsUpdating = false;
                if (this.CurrentCancel != null)
                {
                    if (this.CurrentCancel.IsCancellationRequested == true)
                    {
                        Form.CloseForm();
                    }
                }

                this.CurrentCancel = null;
            }
        }

        #endregion

        private UpdateFormControllerLangModel PrepareLangModel()
        {
            return new UpdateFormControllerLangModel()
            {
                FormTitle = Resources.Language.language.RL0003,
                LblTitle = Resources.Language.language.RL0008,
                BtnClose = Resources.Language.language.RL0012,
                BtnCancel = Resources.Language.language.RL0011,
                BtnContinue = Resources.Language.language.RL0010,
                WarningOutOfRange_1 = Resources.Language.language.RL0228,
                WarningOutOfRange_2 = Resources.Language.language.RL0229
            };
        }

    }
    public class UpdateFormControllerLangModel
    {
        public string FormTitle { get; set; }
        public string LblTitle { get; set; }
        public string BtnClose { get; set; }
        public string BtnCancel { get; set; }
        public string BtnContinue { get; set; }
        public string WarningOutOfRange_1 { get; set; }
        public string WarningOutOfRange_2 { get; set; }
    }
    public class UpdateFormModel
    {
        public string Title { get; set; }
        public List<UpdateFormProject> Projects { get; set; }
        public UpdateFormModel()
        {
            // Projects is never null on a new model.
            this.Projects = new List<UpdateFormProject>();
        }
    }
    public class UpdateFormProject
    {
        public bool Updated { get; set; }
        public string Name { get; set; }
        public string Workspace { get; set; }
        public string UpdatedString { get; set; }
        public List<UpdateFormPiece> Pieces { get; set; }
        public int CurrentProgress { get; set; }
        public int TotalProgress { get; set; }

        public UpdateFormProject()
        {
            this.Pieces = new List<UpdateFormPiece>();
            this.CurrentProgress = 0;
            this.TotalProgress = 0;
        }
        /// <summary>
        /// Shows "Name (Workspace)", and adds the label and percentage only when both progress
        /// counts are positive. For example, 1 of 3 gives 33.33% and 4 of 4 gives 100%.
        /// </summary>
        public override string ToString()
        {
            string str = this.Name + " (" + this.Workspace + ")";
            string progress = "0%";
            if (this.CurrentProgress > 0 && this.TotalProgress > 0)
            {
                progress = (1.0 * this.CurrentProgress / this.TotalProgress * 100.0).ToString("###.##") + "%";
            }
            if (this.CurrentProgress > 0 && this.TotalProgress > 0)
            {
                str += " " + this.UpdatedString + " " + progress;
            }
            return str;
        }
    }
    public class UpdateFormPiece
    {
        public bool Updated { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }

        public UpdateFormPiece()
        {
            this.Updated = false;
        }

        /// <summary>
        /// Returns Name, the text used wherever the piece is turned into a string.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
