namespace PolyWorksObmeVo.UI.TaskPane
{
    partial class ProjectProperties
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle42 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle43 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle44 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tlMainContainer = new System.Windows.Forms.TableLayoutPanel();
            this.pnSearchProps = new System.Windows.Forms.Panel();
            this.tbFilterProps = new System.Windows.Forms.TextBox();
            this.pbSearchIconProps = new System.Windows.Forms.PictureBox();
            this.panelProjectP = new PolyWorksObmeVo.UI.Controls.PanelNoScrollOnFocus();
            this.tlPropsContainer = new System.Windows.Forms.TableLayoutPanel();
            this.lblProjectProperties = new System.Windows.Forms.Label();
            this.lblProjectCustomProperties = new System.Windows.Forms.Label();
            this.pnlProjectCustomProperties = new System.Windows.Forms.Panel();
            this.dgProjectCustomProperties = new System.Windows.Forms.DataGridView();
            this.pnlProjectProperties = new System.Windows.Forms.Panel();
            this.dgProjectProperties = new System.Windows.Forms.DataGridView();
            this.tlMainContainer.SuspendLayout();
            this.pnSearchProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearchIconProps)).BeginInit();
            this.panelProjectP.SuspendLayout();
            this.tlPropsContainer.SuspendLayout();
            this.pnlProjectCustomProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgProjectCustomProperties)).BeginInit();
            this.pnlProjectProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgProjectProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // tlMainContainer
            // 
            this.tlMainContainer.ColumnCount = 1;
            this.tlMainContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlMainContainer.Controls.Add(this.pnSearchProps, 0, 0);
            this.tlMainContainer.Controls.Add(this.panelProjectP, 0, 1);
            this.tlMainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlMainContainer.Location = new System.Drawing.Point(0, 0);
            this.tlMainContainer.Margin = new System.Windows.Forms.Padding(0);
            this.tlMainContainer.Name = "tlMainContainer";
            this.tlMainContainer.RowCount = 2;
            this.tlMainContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tlMainContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlMainContainer.Size = new System.Drawing.Size(88, 86);
            this.tlMainContainer.TabIndex = 0;
            // 
            // pnSearchProps
            // 
            this.pnSearchProps.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnSearchProps.BackColor = System.Drawing.Color.White;
            this.pnSearchProps.Controls.Add(this.tbFilterProps);
            this.pnSearchProps.Controls.Add(this.pbSearchIconProps);
            this.pnSearchProps.Location = new System.Drawing.Point(0, 0);
            this.pnSearchProps.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.pnSearchProps.MinimumSize = new System.Drawing.Size(128, 24);
            this.pnSearchProps.Name = "pnSearchProps";
            this.pnSearchProps.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.pnSearchProps.Size = new System.Drawing.Size(128, 24);
            this.pnSearchProps.TabIndex = 15;
            // 
            // tbFilterProps
            // 
            this.tbFilterProps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFilterProps.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbFilterProps.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbFilterProps.ForeColor = System.Drawing.Color.Silver;
            this.tbFilterProps.Location = new System.Drawing.Point(25, 4);
            this.tbFilterProps.Margin = new System.Windows.Forms.Padding(2);
            this.tbFilterProps.Name = "tbFilterProps";
            this.tbFilterProps.Size = new System.Drawing.Size(101, 14);
            this.tbFilterProps.TabIndex = 15;
            // 
            // pbSearchIconProps
            // 
            this.pbSearchIconProps.Image = global::PolyWorksObmeVo.Properties.Resources.search;
            this.pbSearchIconProps.Location = new System.Drawing.Point(0, 1);
            this.pbSearchIconProps.Name = "pbSearchIconProps";
            this.pbSearchIconProps.Padding = new System.Windows.Forms.Padding(3);
            this.pbSearchIconProps.Size = new System.Drawing.Size(20, 20);
            this.pbSearchIconProps.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbSearchIconProps.TabIndex = 14;
            this.pbSearchIconProps.TabStop = false;
            // 
            // panelProjectP
            // 
            this.panelProjectP.AutoScroll = true;
            this.panelProjectP.Controls.Add(this.tlPropsContainer);
            this.panelProjectP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelProjectP.Location = new System.Drawing.Point(0, 31);
            this.panelProjectP.Margin = new System.Windows.Forms.Padding(0);
            this.panelProjectP.Name = "panelProjectP";
            this.panelProjectP.Size = new System.Drawing.Size(88, 55);
            this.panelProjectP.TabIndex = 14;
            // 
            // tlPropsContainer
            // 
            this.tlPropsContainer.AutoSize = true;
            this.tlPropsContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlPropsContainer.ColumnCount = 1;
            this.tlPropsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlPropsContainer.Controls.Add(this.lblProjectProperties, 0, 2);
            this.tlPropsContainer.Controls.Add(this.lblProjectCustomProperties, 0, 0);
            this.tlPropsContainer.Controls.Add(this.pnlProjectCustomProperties, 0, 1);
            this.tlPropsContainer.Controls.Add(this.pnlProjectProperties, 0, 3);
            this.tlPropsContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlPropsContainer.Location = new System.Drawing.Point(0, 0);
            this.tlPropsContainer.Margin = new System.Windows.Forms.Padding(0);
            this.tlPropsContainer.Name = "tlPropsContainer";
            this.tlPropsContainer.RowCount = 4;
            this.tlPropsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tlPropsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPropsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tlPropsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPropsContainer.Size = new System.Drawing.Size(71, 155);
            this.tlPropsContainer.TabIndex = 13;
            // 
            // lblProjectProperties
            // 
            this.lblProjectProperties.AutoSize = true;
            this.lblProjectProperties.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.lblProjectProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblProjectProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProjectProperties.Location = new System.Drawing.Point(0, 79);
            this.lblProjectProperties.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblProjectProperties.Name = "lblProjectProperties";
            this.lblProjectProperties.Size = new System.Drawing.Size(71, 18);
            this.lblProjectProperties.TabIndex = 13;
            this.lblProjectProperties.Text = "Project Properties";
            this.lblProjectProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProjectProperties.Click += new System.EventHandler(this.LblProjectProperties_Click);
            // 
            // lblProjectCustomProperties
            // 
            this.lblProjectCustomProperties.AutoSize = true;
            this.lblProjectCustomProperties.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.lblProjectCustomProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblProjectCustomProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProjectCustomProperties.Location = new System.Drawing.Point(0, 0);
            this.lblProjectCustomProperties.Margin = new System.Windows.Forms.Padding(0);
            this.lblProjectCustomProperties.Name = "lblProjectCustomProperties";
            this.lblProjectCustomProperties.Size = new System.Drawing.Size(71, 18);
            this.lblProjectCustomProperties.TabIndex = 15;
            this.lblProjectCustomProperties.Text = "Custom Properties";
            this.lblProjectCustomProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProjectCustomProperties.Click += new System.EventHandler(this.LblProjectCustomProperties_Click);
            // 
            // pnlProjectCustomProperties
            // 
            this.pnlProjectCustomProperties.Controls.Add(this.dgProjectCustomProperties);
            this.pnlProjectCustomProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProjectCustomProperties.Location = new System.Drawing.Point(0, 18);
            this.pnlProjectCustomProperties.Margin = new System.Windows.Forms.Padding(0);
            this.pnlProjectCustomProperties.Name = "pnlProjectCustomProperties";
            this.pnlProjectCustomProperties.Size = new System.Drawing.Size(71, 58);
            this.pnlProjectCustomProperties.TabIndex = 16;
            this.pnlProjectCustomProperties.Visible = false;
            // 
            // dgProjectCustomProperties
            // 
            this.dgProjectCustomProperties.AllowUserToAddRows = false;
            this.dgProjectCustomProperties.AllowUserToDeleteRows = false;
            this.dgProjectCustomProperties.AllowUserToResizeColumns = false;
            this.dgProjectCustomProperties.AllowUserToResizeRows = false;
            this.dgProjectCustomProperties.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgProjectCustomProperties.BackgroundColor = System.Drawing.Color.White;
            this.dgProjectCustomProperties.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgProjectCustomProperties.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgProjectCustomProperties.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgProjectCustomProperties.ColumnHeadersVisible = false;
            dataGridViewCellStyle41.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle41.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle41.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle41.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle41.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle41.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle41.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgProjectCustomProperties.DefaultCellStyle = dataGridViewCellStyle41;
            this.dgProjectCustomProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgProjectCustomProperties.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            this.dgProjectCustomProperties.GridColor = System.Drawing.SystemColors.ScrollBar;
            this.dgProjectCustomProperties.Location = new System.Drawing.Point(0, 0);
            this.dgProjectCustomProperties.Margin = new System.Windows.Forms.Padding(0);
            this.dgProjectCustomProperties.MultiSelect = false;
            this.dgProjectCustomProperties.Name = "dgProjectCustomProperties";
            this.dgProjectCustomProperties.ReadOnly = true;
            this.dgProjectCustomProperties.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dgProjectCustomProperties.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgProjectCustomProperties.RowHeadersVisible = false;
            this.dgProjectCustomProperties.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle42.BackColor = System.Drawing.Color.White;
            this.dgProjectCustomProperties.RowsDefaultCellStyle = dataGridViewCellStyle42;
            this.dgProjectCustomProperties.RowTemplate.Height = 24;
            this.dgProjectCustomProperties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgProjectCustomProperties.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgProjectCustomProperties.Size = new System.Drawing.Size(71, 58);
            this.dgProjectCustomProperties.StandardTab = true;
            this.dgProjectCustomProperties.TabIndex = 11;
            this.dgProjectCustomProperties.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgProjectCustomProperties_CellDoubleClick);
            // 
            // pnlProjectProperties
            // 
            this.pnlProjectProperties.Controls.Add(this.dgProjectProperties);
            this.pnlProjectProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProjectProperties.Location = new System.Drawing.Point(0, 97);
            this.pnlProjectProperties.Margin = new System.Windows.Forms.Padding(0);
            this.pnlProjectProperties.Name = "pnlProjectProperties";
            this.pnlProjectProperties.Size = new System.Drawing.Size(71, 58);
            this.pnlProjectProperties.TabIndex = 17;
            // 
            // dgProjectProperties
            // 
            this.dgProjectProperties.AllowUserToAddRows = false;
            this.dgProjectProperties.AllowUserToDeleteRows = false;
            this.dgProjectProperties.AllowUserToResizeColumns = false;
            this.dgProjectProperties.AllowUserToResizeRows = false;
            this.dgProjectProperties.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgProjectProperties.BackgroundColor = System.Drawing.Color.White;
            this.dgProjectProperties.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgProjectProperties.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgProjectProperties.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgProjectProperties.ColumnHeadersVisible = false;
            dataGridViewCellStyle43.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle43.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle43.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle43.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle43.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle43.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle43.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgProjectProperties.DefaultCellStyle = dataGridViewCellStyle43;
            this.dgProjectProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgProjectProperties.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            this.dgProjectProperties.GridColor = System.Drawing.SystemColors.ScrollBar;
            this.dgProjectProperties.Location = new System.Drawing.Point(0, 0);
            this.dgProjectProperties.Margin = new System.Windows.Forms.Padding(0);
            this.dgProjectProperties.MultiSelect = false;
            this.dgProjectProperties.Name = "dgProjectProperties";
            this.dgProjectProperties.ReadOnly = true;
            this.dgProjectProperties.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgProjectProperties.RowHeadersVisible = false;
            this.dgProjectProperties.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle44.BackColor = System.Drawing.Color.White;
            this.dgProjectProperties.RowsDefaultCellStyle = dataGridViewCellStyle44;
            this.dgProjectProperties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgProjectProperties.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgProjectProperties.Size = new System.Drawing.Size(71, 58);
            this.dgProjectProperties.StandardTab = true;
            this.dgProjectProperties.TabIndex = 0;
            this.dgProjectProperties.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgProjectProperties_CellDoubleClick);
            // 
            // ProjectProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tlMainContainer);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ProjectProperties";
            this.Size = new System.Drawing.Size(88, 86);
            this.tlMainContainer.ResumeLayout(false);
            this.pnSearchProps.ResumeLayout(false);
            this.pnSearchProps.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearchIconProps)).EndInit();
            this.panelProjectP.ResumeLayout(false);
            this.panelProjectP.PerformLayout();
            this.tlPropsContainer.ResumeLayout(false);
            this.tlPropsContainer.PerformLayout();
            this.pnlProjectCustomProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgProjectCustomProperties)).EndInit();
            this.pnlProjectProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgProjectProperties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlMainContainer;
        private UI.Controls.PanelNoScrollOnFocus panelProjectP;
        private System.Windows.Forms.TableLayoutPanel tlPropsContainer;
        private System.Windows.Forms.Label lblProjectProperties;
        private System.Windows.Forms.Label lblProjectCustomProperties;
        private System.Windows.Forms.Panel pnlProjectCustomProperties;
        private System.Windows.Forms.DataGridView dgProjectCustomProperties;
        private System.Windows.Forms.Panel pnlProjectProperties;
        private System.Windows.Forms.DataGridView dgProjectProperties;
        private System.Windows.Forms.Panel pnSearchProps;
        private System.Windows.Forms.TextBox tbFilterProps;
        private System.Windows.Forms.PictureBox pbSearchIconProps;
    }
}
