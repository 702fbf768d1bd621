/*
 * Read-only dialog that loads logErroExcel.xml into a DataSet and binds its first table to the
 * grid. Fechar or Esc closes it.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace TorroZa
{
    /// <summary>
    /// Mostra os erros da importação do Excel gravados em logErroExcel.xml
    /// </summary>
    public class frmGridErros : Form
    {
        private System.Windows.Forms.DataGridView gridErros;
        private System.Windows.Forms.Button btnFechar;

        public frmGridErros()
        {
            InitializeComponent();
        }

        void FrmGridErrosLoad(object sender, EventArgs e)
        {
            DataSet ds = new DataSet();
            // The path comes from the process working directory, not the executable folder.
            // ReadXml throws if the file is missing.
            ds.ReadXml(Directory.GetCurrentDirectory() + "\\logErroExcel.xml");
            if (ds.Tables.Count > 0)
            {
                gridErros.DataSource = ds.Tables[0];
            }
        }

        void BtnFecharClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.gridErros = new System.Windows.Forms.DataGridView();
            this.btnFechar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridErros)).BeginInit();
            this.SuspendLayout();
            // 
            // gridErros
            // 
            this.gridErros.AllowUserToAddRows = false;
            this.gridErros.AllowUserToDeleteRows = false;
            this.gridErros.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gridErros.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridErros.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridErros.Location = new System.Drawing.Point(12, 12);
            this.gridErros.Name = "gridErros";
            this.gridErros.ReadOnly = true;
            this.gridErros.RowHeadersVisible = false;
            this.gridErros.Size = new System.Drawing.Size(576, 300);
            this.gridErros.TabIndex = 0;
            // 
            // btnFechar
            // 
            this.btnFechar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFechar.Location = new System.Drawing.Point(513, 322);
            this.btnFechar.Name = "btnFechar";
            this.btnFechar.Size = new System.Drawing.Size(75, 25);
            this.btnFechar.TabIndex = 1;
            this.btnFechar.Text = "Fechar";
            this.btnFechar.UseVisualStyleBackColor = true;
            this.btnFechar.Click += new System.EventHandler(this.BtnFecharClick);
            // 
            // frmGridErros
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnFechar;
            this.ClientSize = new System.Drawing.Size(600, 357);
            this.Controls.Add(this.gridErros);
            this.Controls.Add(this.btnFechar);
            this.MinimizeBox = false;
            this.Name = "frmGridErros";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Erros da Importação";
            this.Load += new System.EventHandler(this.FrmGridErrosLoad);
            ((System.ComponentModel.ISupportInitialize)(this.gridErros)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
