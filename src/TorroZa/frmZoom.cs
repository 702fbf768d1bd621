/*
 * Base lookup dialog. A subclass sets the SELECT, the filter columns and the ORDER BY text, and
 * overrides escolheLinha to copy values out of the chosen row. The grid reloads on Load and on
 * every change to the filter text. Enter in either control, a double click on a row, or OK hands
 * the current row to escolheLinha and closes with OK.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TorroZa
{
    /// <summary>
    /// Form base das pesquisas (zoom): a subclasse informa o select, as colunas do filtro
    /// e pega o valor da linha escolhida
    /// </summary>
    public class frmZoom : Form
    {
        /// <summary>
        /// carregaGrid opens this connection and closes it again on each reload.
        /// </summary>
        public SQLiteConnection conSqllite = conexao.getInstancia().getConexao();
        // select da pesquisa (sem where), colunas filtradas pelo texto digitado e ordem
        protected string   sSqlZoom      = "";
        /// <summary>
        /// Each listed column is compared with LIKE against the same parameter, and the tests are
        /// joined with OR.
        /// </summary>
        protected string[] sCamposFiltro = new string[0];
        protected string   sOrdem        = "";

        protected System.Windows.Forms.Label lblFiltro;
        protected System.Windows.Forms.TextBox txtFiltro;
        protected System.Windows.Forms.DataGridView gridZoom;
        protected System.Windows.Forms.Button btnOk;
        protected System.Windows.Forms.Button btnCancelar;

        public frmZoom()
        {
            InitializeComponent();
        }

        // a subclasse guarda o valor da linha escolhida no seu campo publico
        protected virtual void escolheLinha(DataGridViewRow linha)
        {
        }

        private void carregaGrid()
        {
            string sSql = sSqlZoom;
            string sWhere = "";

            // With the columns {"nome","cidade"} and the text "ab", the query becomes sSqlZoom + "
            // WHERE nome LIKE @filtro OR cidade LIKE @filtro " + sOrdem. @filtro then holds
            // "%ab%".
            if (txtFiltro.Text != "")
            {
                foreach (string sCampo in sCamposFiltro)
                {
                    sWhere = sWhere + (sWhere == "" ? "" : " OR ") + sCampo + " LIKE @filtro";
                }
                sSql = sSql + " WHERE " + sWhere;
            }
            // sOrdem is appended even when empty, so it must hold the whole ORDER BY clause or
            // nothing.
            sSql = sSql + " " + sOrdem;

            conSqllite.Open();
            SQLiteCommand sqlComand = new SQLiteCommand(sSql, conSqllite);
            // The typed text goes into a parameter rather than into the SQL text. A % or _ typed
            // by the user still acts as a LIKE wildcard.
            sqlComand.Parameters.AddWithValue("@filtro", "%" + txtFiltro.Text + "%");
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(sqlComand);
            DataTable tabela = new DataTable();
            adapter.Fill(tabela);
            conSqllite.Close();

            // The grid columns come from the result column names of the SELECT.
            gridZoom.DataSource = tabela;
        }

        private void escolhe()
        {
            // With no rows there is no current row, so OK, Enter or a double click do nothing and
            // the dialog stays open.
            if (gridZoom.CurrentRow != null)
            {
                escolheLinha(gridZoom.CurrentRow);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        void FrmZoomLoad(object sender, EventArgs e)
        {
            carregaGrid();
        }

        void TxtFiltroTextChanged(object sender, EventArgs e)
        {
            carregaGrid();
        }

        void TxtFiltroKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                // SuppressKeyPress also keeps the Enter key from being passed on to the text box.
                e.SuppressKeyPress = true;
                escolhe();
            }
        }

        void GridZoomKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Handled keeps the grid from acting on Enter itself before escolhe reads the
                // current row.
                e.Handled = true;
                escolhe();
            }
        }

        void GridZoomCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 when a column header is double-clicked, and that case is ignored.
            if (e.RowIndex >= 0)
            {
                escolhe();
            }
        }

        void BtnOkClick(object sender, EventArgs e)
        {
            escolhe();
        }

        void BtnCancelarClick(object sender, EventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return Cancel, so the
            // subclass's chosen value is left unset.
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblFiltro = new System.Windows.Forms.Label();
            this.txtFiltro = new System.Windows.Forms.TextBox();
            this.gridZoom = new System.Windows.Forms.DataGridView();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancelar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridZoom)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFiltro
            // 
            this.lblFiltro.Location = new System.Drawing.Point(12, 12);
            this.lblFiltro.Name = "lblFiltro";
            this.lblFiltro.Size = new System.Drawing.Size(50, 20);
            this.lblFiltro.TabIndex = 0;
            this.lblFiltro.Text = "Filtro:";
            this.lblFiltro.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFiltro
            // 
            this.txtFiltro.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFiltro.Location = new System.Drawing.Point(68, 12);
            this.txtFiltro.Name = "txtFiltro";
            this.txtFiltro.Size = new System.Drawing.Size(520, 20);
            this.txtFiltro.TabIndex = 1;
            this.txtFiltro.TextChanged += new System.EventHandler(this.TxtFiltroTextChanged);
            this.txtFiltro.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtFiltroKeyDown);
            // 
            // gridZoom
            // 
            this.gridZoom.AllowUserToAddRows = false;
            this.gridZoom.AllowUserToDeleteRows = false;
            this.gridZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gridZoom.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridZoom.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridZoom.Location = new System.Drawing.Point(12, 40);
            this.gridZoom.MultiSelect = false;
            this.gridZoom.Name = "gridZoom";
            this.gridZoom.ReadOnly = true;
            this.gridZoom.RowHeadersVisible = false;
            this.gridZoom.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridZoom.Size = new System.Drawing.Size(576, 310);
            this.gridZoom.TabIndex = 2;
            this.gridZoom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridZoomKeyDown);
            this.gridZoom.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridZoomCellDoubleClick);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(432, 360);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelar.Location = new System.Drawing.Point(513, 360);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(75, 25);
            this.btnCancelar.TabIndex = 4;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new System.EventHandler(this.BtnCancelarClick);
            // 
            // frmZoom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new System.Drawing.Size(600, 395);
            this.Controls.Add(this.lblFiltro);
            this.Controls.Add(this.txtFiltro);
            this.Controls.Add(this.gridZoom);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancelar);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmZoom";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pesquisa";
            this.Load += new System.EventHandler(this.FrmZoomLoad);
            ((System.ComponentModel.ISupportInitialize)(this.gridZoom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
