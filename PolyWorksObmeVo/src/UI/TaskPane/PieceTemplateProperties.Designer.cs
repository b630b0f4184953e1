using System.Windows.Forms;
using System.ComponentModel;
using PolyWorksObmeVo.UI.Controls;
using PolyWorksObmeVo.Properties;

namespace PolyWorksObmeVo.UI.TaskPane
{
    partial class PieceTemplateProperties
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tlMainContainer = new System.Windows.Forms.TableLayoutPanel();
            this.pnSearchProps = new System.Windows.Forms.Panel();
            this.tbFilterProps = new System.Windows.Forms.TextBox();
            this.pbSearchIconProps = new System.Windows.Forms.PictureBox();
            this.panelPieceP = new PanelNoScrollOnFocus();
            this.tlPropsContainer = new System.Windows.Forms.TableLayoutPanel();
            this.lblPieceProperties = new System.Windows.Forms.Label();
            this.pnlPieceProperties = new System.Windows.Forms.Panel();
            this.dgPieceProperties = new System.Windows.Forms.DataGridView();
            this.tlMainContainer.SuspendLayout();
            this.pnSearchProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearchIconProps)).BeginInit();
            this.panelPieceP.SuspendLayout();
            this.tlPropsContainer.SuspendLayout();
            this.pnlPieceProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPieceProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // tlMainContainer
            // 
            this.tlMainContainer.ColumnCount = 1;
            this.tlMainContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlMainContainer.Controls.Add(this.pnSearchProps, 0, 0);
            this.tlMainContainer.Controls.Add(this.panelPieceP, 0, 1);
            this.tlMainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlMainContainer.Location = new System.Drawing.Point(0, 0);
            this.tlMainContainer.Margin = new System.Windows.Forms.Padding(0);
            this.tlMainContainer.Name = "tlMainContainer";
            this.tlMainContainer.RowCount = 2;
            this.tlMainContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tlMainContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlMainContainer.Size = new System.Drawing.Size(161, 154);
            this.tlMainContainer.TabIndex = 0;
            // 
            // pnSearchProps
            // 
            this.pnSearchProps.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.pnSearchProps.BackColor = System.Drawing.Color.White;
            this.pnSearchProps.Controls.Add(this.tbFilterProps);
            this.pnSearchProps.Controls.Add(this.pbSearchIconProps);
            this.pnSearchProps.Location = new System.Drawing.Point(33, 0);
            this.pnSearchProps.Margin = new System.Windows.Forms.Padding(0);
            this.pnSearchProps.Name = "pnSearchProps";
            this.pnSearchProps.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.pnSearchProps.Size = new System.Drawing.Size(128, 24);
            this.pnSearchProps.TabIndex = 17;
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
            this.tbFilterProps.Size = new System.Drawing.Size(114, 14);
            this.tbFilterProps.TabIndex = 15;
            // 
            // pbSearchIconProps
            // 
            this.pbSearchIconProps.Image = global::PolyWorksObmeVo.Properties.Resources.search;
            this.pbSearchIconProps.Location = new System.Drawing.Point(0, 1);
            this.pbSearchIconProps.Margin = new System.Windows.Forms.Padding(2);
            this.pbSearchIconProps.Name = "pbSearchIconProps";
            this.pbSearchIconProps.Padding = new System.Windows.Forms.Padding(2);
            this.pbSearchIconProps.Size = new System.Drawing.Size(20, 20);
            this.pbSearchIconProps.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbSearchIconProps.TabIndex = 14;
            this.pbSearchIconProps.TabStop = false;
            // 
            // panelPieceP
            // 
            this.panelPieceP.AutoScroll = true;
            this.panelPieceP.Controls.Add(this.tlPropsContainer);
            this.panelPieceP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPieceP.Location = new System.Drawing.Point(0, 31);
            this.panelPieceP.Margin = new System.Windows.Forms.Padding(0);
            this.panelPieceP.Name = "panelPieceP";
            this.panelPieceP.Size = new System.Drawing.Size(161, 123);
            this.panelPieceP.TabIndex = 15;
            // 
            // tlPropsContainer
            // 
            this.tlPropsContainer.AutoSize = true;
            this.tlPropsContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlPropsContainer.ColumnCount = 1;
            this.tlPropsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlPropsContainer.Controls.Add(this.lblPieceProperties, 0, 0);
            this.tlPropsContainer.Controls.Add(this.pnlPieceProperties, 0, 1);
            this.tlPropsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlPropsContainer.Location = new System.Drawing.Point(0, 0);
            this.tlPropsContainer.Margin = new System.Windows.Forms.Padding(0);
            this.tlPropsContainer.Name = "tlPropsContainer";
            this.tlPropsContainer.RowCount = 2;
            this.tlPropsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tlPropsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPropsContainer.Size = new System.Drawing.Size(161, 123);
            this.tlPropsContainer.TabIndex = 13;
            // 
            // lblPieceProperties
            // 
            this.lblPieceProperties.AutoSize = true;
            this.lblPieceProperties.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.lblPieceProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPieceProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPieceProperties.Location = new System.Drawing.Point(0, 0);
            this.lblPieceProperties.Margin = new System.Windows.Forms.Padding(0);
            this.lblPieceProperties.Name = "lblPieceProperties";
            this.lblPieceProperties.Size = new System.Drawing.Size(161, 18);
            this.lblPieceProperties.TabIndex = 14;
            this.lblPieceProperties.Text = "Piece Template Properties";
            this.lblPieceProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlPieceProperties
            // 
            this.pnlPieceProperties.Controls.Add(this.dgPieceProperties);
            this.pnlPieceProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPieceProperties.Location = new System.Drawing.Point(0, 18);
            this.pnlPieceProperties.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPieceProperties.Name = "pnlPieceProperties";
            this.pnlPieceProperties.Size = new System.Drawing.Size(161, 105);
            this.pnlPieceProperties.TabIndex = 15;
            // 
            // dgPieceProperties
            // 
            this.dgPieceProperties.AllowUserToAddRows = false;
            this.dgPieceProperties.AllowUserToDeleteRows = false;
            this.dgPieceProperties.AllowUserToResizeColumns = false;
            this.dgPieceProperties.AllowUserToResizeRows = false;
            this.dgPieceProperties.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgPieceProperties.BackgroundColor = System.Drawing.Color.White;
            this.dgPieceProperties.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgPieceProperties.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgPieceProperties.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgPieceProperties.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgPieceProperties.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgPieceProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgPieceProperties.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            this.dgPieceProperties.GridColor = System.Drawing.SystemColors.ScrollBar;
            this.dgPieceProperties.Location = new System.Drawing.Point(0, 0);
            this.dgPieceProperties.Margin = new System.Windows.Forms.Padding(0);
            this.dgPieceProperties.MultiSelect = false;
            this.dgPieceProperties.Name = "dgPieceProperties";
            this.dgPieceProperties.ReadOnly = true;
            this.dgPieceProperties.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgPieceProperties.RowHeadersVisible = false;
            this.dgPieceProperties.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            this.dgPieceProperties.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgPieceProperties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgPieceProperties.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgPieceProperties.Size = new System.Drawing.Size(161, 105);
            this.dgPieceProperties.StandardTab = true;
            this.dgPieceProperties.TabIndex = 0;
            this.dgPieceProperties.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgPieceProperties_CellDoubleClick);
            // 
            // PieceTemplateProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tlMainContainer);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PieceTemplateProperties";
            this.Size = new System.Drawing.Size(161, 154);
            this.tlMainContainer.ResumeLayout(false);
            this.pnSearchProps.ResumeLayout(false);
            this.pnSearchProps.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearchIconProps)).EndInit();
            this.panelPieceP.ResumeLayout(false);
            this.panelPieceP.PerformLayout();
            this.tlPropsContainer.ResumeLayout(false);
            this.tlPropsContainer.PerformLayout();
            this.pnlPieceProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgPieceProperties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tlMainContainer;
        private PanelNoScrollOnFocus panelPieceP;
        private TableLayoutPanel tlPropsContainer;
        private Label lblPieceProperties;
        private Panel pnlPieceProperties;
        private DataGridView dgPieceProperties;
        private Panel pnSearchProps;
        private TextBox tbFilterProps;
        private PictureBox pbSearchIconProps;
    }
}
