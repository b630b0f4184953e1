using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    partial class ConnectForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            lblSelect = new Label();
            lbSources = new ListBox();
            flButtons = new FlowLayoutPanel();
            btnCancel = new Button();
            btnConnect = new Button();
            flButtons.SuspendLayout();
            SuspendLayout();
            // 
            // lblSelect
            // 
            lblSelect.Dock = DockStyle.Top;
            lblSelect.Name = "lblSelect";
            lblSelect.Padding = new Padding(6);
            lblSelect.Size = new System.Drawing.Size(360, 30);
            // 
            // lbSources
            // 
            lbSources.Dock = DockStyle.Fill;
            lbSources.IntegralHeight = false;
            lbSources.Name = "lbSources";
            lbSources.DoubleClick += new System.EventHandler(LbSources_DoubleClick);
            // 
            // flButtons
            // 
            flButtons.Controls.Add(btnCancel);
            flButtons.Controls.Add(btnConnect);
            flButtons.Dock = DockStyle.Bottom;
            flButtons.FlowDirection = FlowDirection.RightToLeft;
            flButtons.Name = "flButtons";
            flButtons.Size = new System.Drawing.Size(360, 36);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(90, 26);
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnConnect
            // 
            btnConnect.DialogResult = DialogResult.OK;
            btnConnect.Name = "btnConnect";
            btnConnect.Size = new System.Drawing.Size(90, 26);
            btnConnect.UseVisualStyleBackColor = true;
            // 
            // ConnectForm
            // 
            AcceptButton = btnConnect;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(360, 220);
            Controls.Add(lbSources);
            Controls.Add(lblSelect);
            Controls.Add(flButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConnectForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            flButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Label lblSelect;
        private ListBox lbSources;
        private FlowLayoutPanel flButtons;
        private Button btnCancel;
        private Button btnConnect;
    }
}
