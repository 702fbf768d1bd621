/*
 * Modal picker that lists local orders with situacao 1, with a checkbox on each row. Enviar
 * collects the ids of the checked rows and closes with OK. Cancelar, Esc or the window button
 * close the dialog without collecting anything. The caller reads envioOk and retornaPedidos after
 * ShowDialog returns.
 */
using System;
using System.Collections;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TorroZa
{
    /// <summary>
    /// Seleção dos pedidos não enviados que serão enviados
    /// </summary>
    public class frmSelecaoPedidos : Form
    {
        /// <summary>
        /// Connection taken from conexao.getInstancia(). Load opens it and closes it again before
        /// returning.
        /// </summary>
        public SQLiteConnection conSqllite = conexao.getInstancia().getConexao();
        /// <summary>
        /// Stays false when the dialog is closed without Enviar. This lets envioOk tell a confirmed
        /// send with nothing checked apart from a cancel.
        /// </summary>
        private bool bEnvio = false;
        private ArrayList arrPedidos = new ArrayList();

        private System.Windows.Forms.DataGridView gridPedidos;
        private System.Windows.Forms.DataGridViewCheckBoxColumn enviar;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn nr_pedrep;
        private System.Windows.Forms.DataGridViewTextBoxColumn nome_emit;
        private System.Windows.Forms.DataGridViewTextBoxColumn data;
        private System.Windows.Forms.Button btnEnviar;
        private System.Windows.Forms.Button btnCancelar;

        public frmSelecaoPedidos()
        {
            InitializeComponent();
        }

        // true quando o usuario confirmou com Enviar
        public bool envioOk()
        {
            return bEnvio;
        }

        // ids (long) dos pedidos marcados quando o usuario clicou em Enviar
        public ArrayList retornaPedidos()
        {
            // Returns the form's own list, so the caller can change it. The list is empty if the
            // dialog was cancelled or nothing was checked.
            return arrPedidos;
        }

        void FrmSelecaoPedidosLoad(object sender, EventArgs e)
        {
            // The LEFT JOIN keeps orders whose cod_emitente has no emitente row. Their client cell
            // shows empty because a DBNull value converts to "".
            string sSql = "SELECT ped_venda.id, ped_venda.nr_pedrep, emitente.nome_emit, ped_venda.data " +
                          "FROM ped_venda LEFT JOIN emitente on ped_venda.cod_emitente = emitente.cod_emitente " +
                          "WHERE ped_venda.situacao = 1 ORDER BY ped_venda.id";
            conSqllite.Open();
            SQLiteCommand sqlComand = new SQLiteCommand(sSql, conSqllite);
            SQLiteDataReader reader = sqlComand.ExecuteReader();
            while (reader.Read())
            {
                // The values follow the column order enviar, id, nr_pedrep, nome_emit, data, and
                // each checkbox starts unchecked. The dd/MM/yyyy format applies only when data
                // comes back as a DateTime; a text value is shown as stored.
                gridPedidos.Rows.Add(false,
                                     reader["id"].ToString(),
                                     reader["nr_pedrep"].ToString(),
                                     reader["nome_emit"].ToString(),
                                     String.Format("{0:dd/MM/yyyy}", reader["data"]));
            }
            reader.Close();
            conSqllite.Close();
        }

        void BtnEnviarClick(object sender, EventArgs e)
        {
            // grava a marcação da celula que ainda esta em edição
            gridPedidos.CommitEdit(DataGridViewDataErrorContexts.Commit);
            gridPedidos.EndEdit();
            foreach (DataGridViewRow linha in gridPedidos.Rows)
            {
                // Convert.ToBoolean turns a null cell into false, so rows that were never touched
                // are skipped.
                if (Convert.ToBoolean(linha.Cells["enviar"].Value))
                {
                    // The id cell holds the text written in Load, which Convert.ToInt64 parses
                    // back; "42" becomes 42L.
                    arrPedidos.Add(Convert.ToInt64(linha.Cells["id"].Value));
                }
            }
            // This is set even when no row is checked.
            bEnvio = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        void BtnCancelarClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.gridPedidos = new System.Windows.Forms.DataGridView();
            this.enviar = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nr_pedrep = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nome_emit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnEnviar = new System.Windows.Forms.Button();
            this.btnCancelar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridPedidos)).BeginInit();
            this.SuspendLayout();
            // 
            // gridPedidos
            // 
            this.gridPedidos.AllowUserToAddRows = false;
            this.gridPedidos.AllowUserToDeleteRows = false;
            this.gridPedidos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gridPedidos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridPedidos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                                    this.enviar,
                                    this.id,
                                    this.nr_pedrep,
                                    this.nome_emit,
                                    this.data});
            this.gridPedidos.Location = new System.Drawing.Point(12, 12);
            this.gridPedidos.MultiSelect = false;
            this.gridPedidos.Name = "gridPedidos";
            this.gridPedidos.RowHeadersVisible = false;
            this.gridPedidos.Size = new System.Drawing.Size(576, 300);
            this.gridPedidos.TabIndex = 0;
            // 
            // enviar
            // 
            this.enviar.HeaderText = "Enviar";
            this.enviar.Name = "enviar";
            this.enviar.Width = 50;
            // 
            // id
            // 
            this.id.HeaderText = "Nr Interno";
            this.id.Name = "id";
            this.id.ReadOnly = true;
            this.id.Width = 80;
            // 
            // nr_pedrep
            // 
            this.nr_pedrep.HeaderText = "Nr Pedido Rep";
            this.nr_pedrep.Name = "nr_pedrep";
            this.nr_pedrep.ReadOnly = true;
            this.nr_pedrep.Width = 100;
            // 
            // nome_emit
            // 
            this.nome_emit.HeaderText = "Cliente";
            this.nome_emit.Name = "nome_emit";
            this.nome_emit.ReadOnly = true;
            this.nome_emit.Width = 250;
            // 
            // data
            // 
            this.data.HeaderText = "Data";
            this.data.Name = "data";
            this.data.ReadOnly = true;
            this.data.Width = 80;
            // 
            // btnEnviar
            // 
            this.btnEnviar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnviar.Location = new System.Drawing.Point(432, 322);
            this.btnEnviar.Name = "btnEnviar";
            this.btnEnviar.Size = new System.Drawing.Size(75, 25);
            this.btnEnviar.TabIndex = 1;
            this.btnEnviar.Text = "Enviar";
            this.btnEnviar.UseVisualStyleBackColor = true;
            this.btnEnviar.Click += new System.EventHandler(this.BtnEnviarClick);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelar.Location = new System.Drawing.Point(513, 322);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(75, 25);
            this.btnCancelar.TabIndex = 2;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new System.EventHandler(this.BtnCancelarClick);
            // 
            // frmSelecaoPedidos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new System.Drawing.Size(600, 357);
            this.Controls.Add(this.gridPedidos);
            this.Controls.Add(this.btnEnviar);
            this.Controls.Add(this.btnCancelar);
            this.MinimizeBox = false;
            this.Name = "frmSelecaoPedidos";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Seleção de Pedidos para Envio";
            this.Load += new System.EventHandler(this.FrmSelecaoPedidosLoad);
            ((System.ComponentModel.ISupportInitialize)(this.gridPedidos)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
