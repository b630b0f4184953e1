/*
 * Shows one expanded tree node per updated project, labelled with its project and workspace names,
 * with the project's pieces as child nodes. ShowForm and DrawUpdatedPieces both redraw from Model
 * through UseInvoke, so either may be called from a worker thread. GetCurrentUpdatedPieces hands
 * back the same Model, so a controller can read the current list.
 */
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic.Core;
using System;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// Lists the pieces that the inspection application updated, project by project. The window
    /// stays open while more updates arrive; closing it only hides it, so it can be shown again.
    /// </summary>
    public partial class UpdatedPiecesForm : Form, IUpdatedPiecesForm
    {
        public event EventHandler OnClose;

        public UpdatedProjectModel Model { get; set; }

        public UpdatedPiecesForm(UpdatedProjectModel model)
        {
            InitializeComponent();
            // A null model becomes an empty one, so Model itself is not null after construction.
            Model = model ?? new UpdatedProjectModel();
            FormClosing += UpdatedPiecesForm_FormClosing;
        }

        public void ShowForm()
        {
            UseInvoke(() =>
            {
                Draw();
                Show();
            });
        }

        public void DrawUpdatedPieces(UpdatedProjectModel model)
        {
            // Model is replaced on the caller's thread before the redraw, so
            // GetCurrentUpdatedPieces returns the new model at once.
            Model = model;
            UseInvoke(Draw);
        }

        public UpdatedProjectModel GetCurrentUpdatedPieces()
        {
            return Model;
        }

        public void SetLangModel(UpdatePiecesFormControllerLangModel langModel)
        {
            Text = langModel.FormTitle;
            lblTitle.Text = langModel.LblTitle;
            btnOk.Text = langModel.BtnOk;
        }

        private void Draw()
        {
            // Clear makes each redraw replace the tree rather than append to it. Begin/EndUpdate
            // hold painting until every node is added. For example, two projects with 3 and 1
            // pieces give 2 top nodes and 4 children.
            tvPieces.BeginUpdate();
            tvPieces.Nodes.Clear();
            foreach (UpdatedProject project in Model.UpdatedProject)
            {
                TreeNode projectNode = tvPieces.Nodes.Add(project.ProjectName + " (" + project.WorkspaceName + ")");
                foreach (string piece in project.Pieces)
                {
                    projectNode.Nodes.Add(piece);
                }
                projectNode.Expand();
            }
            tvPieces.EndUpdate();
        }

        private void UpdatedPiecesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user becomes a hide. The OK button's Close counts as one too.
            // Other reasons, such as the application exiting, let the form really close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                OnClose?.Invoke(this, EventArgs.Empty);
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void UseInvoke(Action f)
        {
            // Invoke is synchronous, so the caller waits until the action has run on the UI
            // thread.
            if (InvokeRequired)
            {
                Invoke(f);
                return;
            }
            f();
        }
    }
}
