/*
 * Browses, creates, edits, deletes, copies and prints sales orders kept in the SQLite tables
 * ped_venda (header) and ped_item (lines), all over one connection that the constructor opens and
 * FormClosing closes. Navigation handlers add a WHERE clause to sSqlPedVenda and pass the command
 * to mostraCampos, which fills the text boxes and idPedido and then calls mostraItens for the
 * grid; estadoNavBar then sets which buttons are enabled for the mode just entered. Editing runs
 * through habilitaCamposTela, the grid cell events that look up price, description and IPI,
 * validaDados, and BtnSalvarClick, which writes the header and then deletes and reinserts every
 * line. Printing reruns the header query and draws a PDF with PdfSharp, with cabRel and
 * btnImprime_Click sharing the iLinha field as the vertical drawing position.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Collections;
using System.Diagnostics;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Collections.Generic;

namespace TorroZa
{
	public class frmPedidos : Form
	{
        /// <summary>
        /// Id of the order on screen. mostraCampos sets it, and so does BtnSalvarClick after an
        /// insert. While it is 0 (before the first load), Anterior and Cancelar fall back to the
        /// lowest id and Proximo to the highest.
        /// </summary>
        private long      idPedido;
        /// <summary>
        /// Only GridItensUserDeletingRow reads this flag, and no code in this class sets it to
        /// true, so each row deletion by the user asks for confirmation.
        /// </summary>
        private bool      lCancelaEdit = false;
        /// <summary>
        /// Taken from the conexao singleton when the form is built. Every command in this class
        /// runs on it, so it must be open before Load (the constructor opens it) and it is closed
        /// only in FrmPedidosFormClosing.
        /// </summary>
        public SQLiteConnection conSqllite = conexao.getInstancia().getConexao();
        // inicializa o Cursor
        public Cursor cr = new Cursor( Directory.GetCurrentDirectory() + "\\lupa.cur" );
        /// <summary>
        /// Used in two ways. buscaItemGrid stores the index of a duplicated grid row here for
        /// button1_Click, and the PDF code uses it as the current y position in points, moved
        /// forward by cabRel and btnImprime_Click.
        /// </summary>
        private int       iLinha       = -1;
        // cria a string com o select para posicionar o pedido na tela
        private string    sSqlPedVenda = "SELECT ped_venda.*, emitente.nome_emit, emitente.cod_cond_pag, cond_pagto.descricao, emitente.cnpj, emitente.cod_suframa " +
                                         "FROM ped_venda LEFT JOIN emitente on ped_venda.cod_emitente = emitente.cod_emitente " +
                                         "               LEFT JOIN cond_pagto on emitente.cod_cond_pag = cond_pagto.cod_cond_pagto ";
        /// <summary>
        /// While items are printed, a y position of 830 or more makes cabRel start a new page with
        /// a fresh header.
        /// </summary>
        int iLinQuebra       = 830;
        /// <summary>
        /// Height in points of one printed text row. It is also the step added for each item, so
        /// the header rows, which add iTamLinha + 5, are 17 points apart.
        /// </summary>
        int iTamLinha        = 12;
        
        #region IContainer
        /// <summary>
        /// Holds toolTip1, the only component created with it in InitializeComponent, and is
        /// disposed together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtTotalPedido;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtDesconto;
        private System.Windows.Forms.Button btnBuscaTabelaPreco;
        private System.Windows.Forms.Button btnBuscaCliente;
        private System.Windows.Forms.TextBox txtDataEnvio;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnVaPara;
        private System.Windows.Forms.TextBox txtDescCondPagto;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtCodCondPagto;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtNrTabPre;
        private System.Windows.Forms.DataGridView gridItens;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtSituacao;
        private System.Windows.Forms.TextBox txtObs;
        private System.Windows.Forms.TextBox txtNomeCliente;
        private System.Windows.Forms.TextBox txtData;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tabObs;
        private System.Windows.Forms.TabPage tabPedido;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TextBox txtCodCliente;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtNrPedInt;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnLocalizar;
        private System.Windows.Forms.Button btnProximo;
        private System.Windows.Forms.Button btnExcluir;
        private System.Windows.Forms.Button btnModificar;
        private System.Windows.Forms.Button btnIncluir;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtNrPedRep;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnSalvar;
        private System.Windows.Forms.Button btnCancelar;
        private System.Windows.Forms.Button btnAnterior;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCopia;
        private System.Windows.Forms.Button btnImprime;
        private System.Windows.Forms.TextBox txtNumPedido;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.DataGridViewTextBoxColumn id_ped_venda;
        private System.Windows.Forms.DataGridViewTextBoxColumn it_codigo;
        private System.Windows.Forms.DataGridViewTextBoxColumn desc_item;
        private System.Windows.Forms.DataGridViewTextBoxColumn qtd;
        private System.Windows.Forms.DataGridViewTextBoxColumn preco;
        private System.Windows.Forms.DataGridViewTextBoxColumn total;
        private System.Windows.Forms.DataGridViewTextBoxColumn ipi;
        private System.Windows.Forms.TextBox txtSitPed;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtSuframa;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnPrimeiro;
        private System.Windows.Forms.Button btnUltimo;

        // Dispose
		protected override void Dispose(bool disposing)
		{
			// The components are released only on an explicit Dispose (disposing true), never from
			// a finalizer.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
        #endregion
        
        /// <summary>
        /// InitializeComponent must run first because it builds every control the handlers use. The
        /// connection is opened here, before the Load event shows the first order.
        /// </summary>
        public frmPedidos()
        {
            InitializeComponent();
                        
            // abre conexão
            conSqllite.Open();
        }

        /// <summary>
        /// Sets the enabled state of the toolbar for a mode: 1 previous, locate and go-to; 2 next
        /// and last; 4 insert; 5 modify; 6 after delete; 7 after save; 8 after cancel. It ends by
        /// recomputing the order total from the grid, except on the early return below.
        /// </summary>
        private void estadoNavBar(int iEstado)
        {
            // Copy is enabled only when ped_venda holds at least one row (max id non-zero). Cases
            // 4 and 5 then turn it off again, and 7 and 8 turn it on.
            btnCopia.Enabled = (this.ultimoRegistro() == 0) ? false : true;

            // An empty representative order number means no order is on screen, for example when
            // the table is empty. Outside insert mode the form then drops back to browse-only,
            // clears the text boxes and returns before the switch and the total. Insert (4) is
            // excluded because BtnIncluirClick calls this method before any field is filled.
            if ( txtNrPedRep.Text == "" && iEstado != 4 )
            {
                btnPrimeiro.Enabled     = true;
                btnUltimo.Enabled       = true;
                btnAnterior.Enabled     = true;
                btnProximo.Enabled      = true;
                btnIncluir.Enabled      = true;
                btnModificar.Enabled    = false;
                btnExcluir.Enabled      = false;
                btnLocalizar.Enabled    = false;
                btnSalvar.Enabled       = false;
                btnCancelar.Enabled     = false;
                limpaCamposTela(this);
                return ;
            }

            switch (iEstado)
            {
                case 1: //anterior
                    btnPrimeiro.Enabled     = true;
                    btnUltimo.Enabled       = true;
                    btnAnterior.Enabled     = true;
                    btnProximo.Enabled      = true;
                    btnIncluir.Enabled      = true;
                    btnModificar.Enabled    = true;
                    btnExcluir.Enabled      = true;
                    btnLocalizar.Enabled    = true;
                    btnSalvar.Enabled       = false;
                    btnCancelar.Enabled     = false;
                    // A sent order ("Enviado") cannot be modified or deleted, so both buttons are
                    // switched back off after the general enable above.
                    if ( txtSituacao.Text == "Enviado" )
                    {
                        btnModificar.Enabled = false;
                        btnExcluir.Enabled   = false;
                    }
                    break;
                case 2: //proximo
                    btnPrimeiro.Enabled     = true;
                    btnUltimo.Enabled       = true;
                    btnAnterior.Enabled     = true;
                    btnProximo.Enabled      = true;
                    btnIncluir.Enabled      = true;
                    btnModificar.Enabled    = true;
                    btnExcluir.Enabled      = true;
                    btnLocalizar.Enabled    = true;
                    btnSalvar.Enabled       = false;
                    btnCancelar.Enabled     = false;
                    if ( txtSituacao.Text == "Enviado" )
                    {
                        btnModificar.Enabled = false;
                        btnExcluir.Enabled   = false;
                    }
                    break;
                case 3: //localizar
                    btnPrimeiro.Enabled     = true;
                    btnUltimo.Enabled       = true;
                    btnAnterior.Enabled     = true;
                    btnProximo.Enabled      = true;
                    btnIncluir.Enabled      = true;
                    btnModificar.Enabled    = true;
                    btnExcluir.Enabled      = true;
                    btnLocalizar.Enabled    = true;
                    btnSalvar.Enabled       = false;
                    btnCancelar.Enabled     = false;
                    break;
                // During insert and modify every navigation and record button is disabled, so the
                // user can only leave the mode through Salvar or Cancelar. Go-to and copy are
                // disabled too.
                case 4: //incluir
                    btnPrimeiro.Enabled     = false;
                    btnUltimo.Enabled       = false;
                    btnAnterior.Enabled     = false;
                    btnProximo.Enabled      = false;
                    btnIncluir.Enabled      = false;
                    btnModificar.Enabled    = false;
                    btnExcluir.Enabled      = false;
                    btnLocalizar.Enabled    = false;
                    btnSalvar.Enabled       = true;
                    btnCancelar.Enabled     = true;
                    btnVaPara.Enabled       = false;
                    btnCopia.Enabled        = false;
                    break;
                case 5: //modificar
                    btnPrimeiro.Enabled     = false;
                    btnUltimo.Enabled       = false;
                    btnAnterior.Enabled     = false;
                    btnProximo.Enabled      = false;
                    btnIncluir.Enabled      = false;
                    btnModificar.Enabled    = false;
                    btnExcluir.Enabled      = false;
                    btnLocalizar.Enabled    = false;
                    btnSalvar.Enabled       = true;
                    btnCancelar.Enabled     = true;
                    btnVaPara.Enabled       = false;
                    btnCopia.Enabled        = false;
                    break;
                case 6: //delete
                    btnPrimeiro.Enabled     = true;
                    btnUltimo.Enabled       = true;
                    btnAnterior.Enabled     = true;
                    btnProximo.Enabled      = true;
                    btnIncluir.Enabled      = true;
                    btnModificar.Enabled    = true;
                    btnExcluir.Enabled      = true;
                    btnLocalizar.Enabled    = true;
                    btnSalvar.Enabled       = false;
                    btnCancelar.Enabled     = false;
                    break;
                case 7: //salvar
                    btnPrimeiro.Enabled     = true;
                    btnUltimo.Enabled       = true;
                    btnAnterior.Enabled     = true;
                    btnProximo.Enabled      = true;
                    btnIncluir.Enabled      = true;
                    btnModificar.Enabled    = true;
                    btnExcluir.Enabled      = true;
                    btnLocalizar.Enabled    = true;
                    btnSalvar.Enabled       = false;
                    btnCancelar.Enabled     = false;
                    btnVaPara.Enabled       = true;
                    btnCopia.Enabled        = true;
                    break;
                case 8: //Cancela
                    btnPrimeiro.Enabled     = true;
                    btnUltimo.Enabled       = true;
                    btnAnterior.Enabled     = true;
                    btnProximo.Enabled      = true;
                    btnIncluir.Enabled      = true;
                    // Modify and delete come back only when the status text is exactly "Não
                    // Enviado". "Enviado" or an empty status (situacao neither 1 nor 2) leaves
                    // them disabled.
                    btnModificar.Enabled    = (txtSituacao.Text == "Não Enviado") ? true : false;
                    btnExcluir.Enabled      = (txtSituacao.Text == "Não Enviado") ? true : false;
                    btnLocalizar.Enabled    = true;
                    btnSalvar.Enabled       = false;
                    btnCancelar.Enabled     = false;
                    btnVaPara.Enabled       = true;
                    btnCopia.Enabled        = true;
                    break;
                // Any other code leaves the buttons as they were and only refreshes the total.
                default:      //padrão
                    break;
            }

            // totalPedido sums the grid's total column; "N" formats it with the current culture's
            // separators and two decimals.
            txtTotalPedido.Text = string.Format("{0:N}", totalPedido());
        }
        
        /// <summary>
        /// Walks the control tree recursively. Only TextBoxes with TabStop true are switched, so
        /// display-only boxes that the designer sets to TabStop false (name, date, status, payment
        /// condition, totals) stay read-only in every mode. The grid is then set as a whole, with
        /// the looked-up columns forced back to read-only; this runs again at every level of the
        /// recursion with the same result.
        /// </summary>
        private void habilitaCamposTela(Control control, bool  habilita)
        {   // habilita ou desabilita os campos da tela
            foreach (Control ctl in control.Controls)
            {
                // verificar se e topstop
                if ( ctl is TextBox && ctl.TabStop)
                {   //verifica se o campo pode ser digitado
                    ((TextBox)ctl).ReadOnly = !habilita;
                    // verificar trativa de desconto maximo
                    if ( ctl.Name == "txtDesconto" )
                    {
                        // The discount box does not follow the general rule when enabling.
                        // leaveNrTabPre runs right after ReadOnly was cleared, so it sees the box
                        // as editable, writes the table's maximum or the client's discount into
                        // it, and sets ReadOnly again according to whether the price table allows
                        // a discount.
                        if(habilita)
                        {
                            leaveNrTabPre();
                        }
                        else
                        {
                            ((TextBox)ctl).ReadOnly = !habilita;
                        }
                    }
                }

                // Recursion reaches controls inside panels, the tab control and its pages.
                if (ctl.HasChildren)
                    habilitaCamposTela(ctl, habilita);
            }
            //verificar o grid
            gridItens.ReadOnly  = !habilita;
            // Description, price, total and IPI are filled by lookups in the cell events and are
            // never typed, whatever mode the grid is in.
            desc_item.ReadOnly  = true;
            preco.ReadOnly      = true;
            total.ReadOnly      = true;
            ipi.ReadOnly        = true;
        }
        /// <summary>
        /// Recursively empties every TextBox, read-only ones and txtTotalPedido included. The grid
        /// is not touched, so callers clear gridItens.Rows themselves when needed.
        /// </summary>
        private void limpaCamposTela(Control control)
        {   // limpa os campos da tela
            foreach (Control ctl in control.Controls)
            {
                if (ctl is TextBox)
                    ctl.Text = string.Empty;

                if (ctl.HasChildren)
                    limpaCamposTela(ctl);
            }
        }
        
        /// <summary>
        /// Moves to the order with the highest id below the current one, e.g. ids 3, 7, 9 with 7 on
        /// screen loads 3. While idPedido is 0, as on form load, it loads the lowest id. At the
        /// first order the query returns nothing, and mostraCampos leaves the screen as it is
        /// because an order is still shown.
        /// </summary>
        void BtnAnteriorClick(object sender, EventArgs e)
        {   // localiza registro anterior
            try
            {
                string sSqlAnterior = "";
                if ( idPedido > 0 )
                {
                    sSqlAnterior = sSqlPedVenda + "WHERE ped_venda.id < " + idPedido.ToString() + " ORDER BY id desc LIMIT 1";
                }
                else
                {
                    sSqlAnterior = sSqlPedVenda + "WHERE ped_venda.id = ( SELECT Min( id ) As id FROM ped_venda ) ";
                }
                    
                // Only SQLiteException is caught and shown; any other exception from loading the
                // fields goes up to the caller.
                SQLiteCommand cmdAnt = new SQLiteCommand(sSqlAnterior, conSqllite);
                mostraCampos(cmdAnt);
                estadoNavBar(1);
            }
            catch (SQLiteException err)
            {
                MessageBox.Show("Erro de acesso aos dados " + err.Message, "Erro");
            } 

        }
        /// <summary>
        /// Moves to an order whose id is above the current one, or to the highest id when idPedido
        /// is 0. At the last order nothing is returned and the screen keeps its order, which
        /// BtnExcluirClick relies on to detect that the deleted order was the last.
        /// </summary>
        void BtnProximoClick(object sender, EventArgs e)
        {   // localiza registro proximo
            try
            {
                string sSqlProximo = "";
                if ( idPedido > 0 )
                {
                    sSqlProximo = sSqlPedVenda + "WHERE ped_venda.id > " + idPedido.ToString() + " limit 1";
                }
                else
                {
                    sSqlProximo = sSqlPedVenda + "WHERE ped_venda.id = ( SELECT Max( id ) As id FROM ped_venda ) ";
                }
                SQLiteCommand cmdPed = new SQLiteCommand(sSqlProximo, conSqllite);
                mostraCampos(cmdPed);
                estadoNavBar(2);
            }
            catch (SQLiteException err)
            {
                MessageBox.Show("Erro de acesso aos dados " + err.Message, "Erro");
            } 
        }
        /// <summary>
        /// Runs the command and copies the result onto the screen. Fields and grid are cleared only
        /// when the query returns rows, or when it returns none and no order is shown yet. A query
        /// that finds nothing while an order is on screen therefore changes nothing, which keeps
        /// navigation in place at either end. If several rows came back, each would be shown in
        /// turn and the last would stay.
        /// </summary>
        private void mostraCampos(SQLiteCommand command)
        {   // recebe um select e mostra no campos da tela
            SituacaoPedido st = new SituacaoPedido();

            SQLiteDataReader reader = command.ExecuteReader();

            if (reader.HasRows || ( !reader.HasRows && txtNrPedInt.Text == "" ) )
            {   // limpa os campos
                limpaCamposTela(this);
                gridItens.Rows.Clear();

                while (reader.Read())
                {
                    // The id column is read as a 64-bit integer, the type SQLite returns for an
                    // INTEGER id. This assignment is what makes the loaded order current for the
                    // later navigation, save and cancel steps.
                    this.idPedido                = (long)reader["id"];
                    txtNrPedInt.Text             = reader["id"].ToString();
                    txtNumPedido.Text            = reader["num_pedido"].ToString();
                    // st.situacaoPedido turns the raw sit_ped code into the text shown in
                    // txtSitPed; the print header uses the same conversion.
                    txtSitPed.Text               = st.situacaoPedido(reader["sit_ped"].ToString());
                    txtNrPedRep.Text             = reader["nr_pedrep"].ToString();
                    txtCodCliente.Text           = reader["cod_emitente"].ToString();
                    txtNomeCliente.Text          = reader["nome_emit"].ToString();
                    // Dots are stripped from the SUFRAMA code, so a stored value with separators
                    // shows as digits only; TxtCodClienteLeave and buscaCliente do the same.
                    txtSuframa.Text              = reader["cod_suframa"].ToString().Replace( ".", "" );
                    txtData.Text                 = String.Format("{0:dd/MM/yyyy}", reader["data"]);
                    txtCodCondPagto.Text         = reader["cod_cond_pag"].ToString();
                    txtDescCondPagto.Text        = reader["descricao"].ToString();
                    // Upper-cased because the price table lookups in this class compare against
                    // upper-cased text.
                    txtNrTabPre.Text             = reader["nr_tabpre"].ToString().ToUpper();
                    txtDesconto.Text             = String.Format("{0:N}", reader["perc_desco1"]);
                    // situacao "1" shows "Não Enviado" and "2" shows "Enviado". Any other value
                    // leaves the box empty after the clearing above, and estadoNavBar compares
                    // these exact strings when it enables modify and delete.
                    if ( reader["situacao"].ToString() == "1" )
                    {
                        txtSituacao.Text         = "Não Enviado";
                    }
                    else if (reader["situacao"].ToString() == "2" )
                    {
                        txtSituacao.Text         = "Enviado";
                    }

                    txtDataEnvio.Text            = String.Format("{0:dd/MM/yyyy}", reader["data_envio"]);
                    txtObs.Text                  = reader["obs"].ToString();

                    //mostra os itens do pedido
                    mostraItens(this.idPedido);
                }
            }
            reader.Close();
        }
        /// <summary>
        /// Reloads the grid with the lines of order iId, joined to item for the description. Each
        /// row's total is computed in decimal as quantity times the stored price, e.g. qtd 3 and
        /// preco 12.50 gives 37.50. The hidden first column receives the order id.
        /// </summary>
        private void mostraItens(long iId)
        {
            decimal dpreco = 0;

            string sSqlPedItem = "SELECT ped_item.*, item.desc_item from ped_item left join item on ped_item.it_codigo = item.it_codigo WHERE ped_item.id_ped_venda = " + iId.ToString();
            SQLiteCommand itemPedComand = new SQLiteCommand(sSqlPedItem, conSqllite);
            SQLiteDataReader itemPedReader = itemPedComand.ExecuteReader();

            gridItens.Rows.Clear();

            // mostra os itens do pedido
            while (itemPedReader.Read())
            {
                // The stored price is the value buscaPrecoItem put into the grid, with IPI added
                // and the discount taken off, so the total shown is a net value.
                dpreco = decimal.Parse(itemPedReader["preco"].ToString());
                gridItens.Rows.Add( itemPedReader["id_ped_venda"].ToString(),
                                    itemPedReader["it_codigo"].ToString(),
                                    itemPedReader["desc_item"].ToString(),
                                    string.Format("{0:N}", itemPedReader["qtd"]),
                                    string.Format("{0:N}", dpreco),
                                    string.Format("{0:N}", (decimal.Parse(itemPedReader["qtd"].ToString()) * dpreco )),
                                    string.Format("{0:N}", itemPedReader["ipi"])
                                  );
            }
            itemPedReader.Close();
        }

        /// <summary>
        /// frmZoomPedido is shown modally; an id of 0 or less after it closes means nothing was
        /// chosen and the screen is left alone. The fields are made read-only before the chosen
        /// order is loaded, in case the search was opened from an editable state.
        /// </summary>
        void BtnLocalizarClick(object sender, EventArgs e)
        {
            // mostra form de Localizar
            frmZoomPedido frm = new frmZoomPedido();
            frm.Text = "Pesquisa de Pedidos";
            frm.ShowDialog();
            if ( frm.id > 0 )
            {
                string sSqlLocaliza = "";
                // desabilita os campos
                habilitaCamposTela(this, false);

                sSqlLocaliza = sSqlPedVenda + "WHERE ped_venda.id = " + frm.id.ToString();
                SQLiteCommand cmdPed = new SQLiteCommand(sSqlLocaliza, conSqllite);
                mostraCampos(cmdPed);
                // estado
                estadoNavBar(1);
            }
        }

        /// <summary>
        /// estadoNavBar(4) runs first, while the previous order is still on screen; mode 4 skips
        /// its reset branch, so the clearing that follows does not turn the buttons back on. An
        /// empty txtNrPedInt is what marks the order as new for validaDados and BtnSalvarClick.
        /// idPedido still holds the previously shown id, and GridItensDefaultValuesNeeded copies it
        /// into the hidden column of new rows; saving uses txtNrPedInt instead.
        /// </summary>
        void BtnIncluirClick(object sender, EventArgs e)
        {   // estado
            estadoNavBar(4);
            // limpa todos os campos e o Grid
            limpaCamposTela(this);
            gridItens.Rows.Clear();
            // habilita os campos
            habilitaCamposTela(this, true);
            tabControl.SelectedTab = tabPedido;
            // inicializa campos
            txtData.Text           = String.Format("{0:dd/MM/yyyy}", DateTime.Today);
            txtSituacao.Text       = "Não Enviado";
            // foco no nr do cliente
            txtCodCliente.Focus();
            txtCodCliente.Select();
        }

        /// <summary>
        /// Client, representative order number and price table are locked again after the general
        /// enable. The UPDATE in BtnSalvarClick stores only obs from the header, so a modify saves
        /// the observation plus a full rewrite of the lines.
        /// </summary>
        void BtnModificarClick(object sender, EventArgs e)
        {   // estado
            estadoNavBar(5);
            // habilita os campos
            habilitaCamposTela(this, true);
            txtCodCliente.ReadOnly = true;
            txtNrPedRep.ReadOnly   = true;
            txtNrTabPre.ReadOnly   = true;
            tabControl.SelectedTab = tabPedido;
            tabControl.Focus();
            tabControl.Select();
        }

        /// <summary>
        /// Deletes the header and then its lines, using the id shown in txtNrPedInt, and then picks
        /// what to show. With the table now empty, it clears the screen and calls Anterior, which
        /// finds nothing because idPedido still holds the deleted id. Otherwise it tries the next
        /// order and, if that left idPedido unchanged, loads the last one. Example: ids 4, 5, 6 and
        /// 6 deleted: Proximo finds nothing, idPedido stays 6, so order 5 is loaded.
        /// </summary>
        void BtnExcluirClick(object sender, EventArgs e)
        {
            // mensagem de confirmação
            string sTexto = "Excluir o Pedido?";
            string sTitle = "Pedido de Venda";
            MessageBoxButtons botoes = MessageBoxButtons.YesNo;
            // The YesNo box returns DialogResult.Yes only when the user confirms; any other answer
            // leaves the order untouched.
            DialogResult resultado = MessageBox.Show(sTexto, sTitle, botoes);

            if (resultado == DialogResult.Yes)
            {
                // exclui o pedido
                string sSql = "delete from ped_venda where ped_venda.id = " + txtNrPedInt.Text;
                SQLiteCommand sqlComand = new SQLiteCommand(sSql, conSqllite);
                sqlComand.ExecuteNonQuery();
                // exclui os itens
                sSql = "delete from ped_item where ped_item.id_ped_venda = " + txtNrPedInt.Text;
                sqlComand.CommandText = sSql;
                sqlComand.ExecuteNonQuery();
                // mostra o ultimo registro da tabela
                // verifica se existe registro ainda
                if ( this.ultimoRegistro() == 0 )
                {
                    limpaCamposTela(this);
                    gridItens.Rows.Clear();
                    BtnAnteriorClick( this.btnAnterior, e );
                }
                else
                {
                    // posiciona no proximo registro apos a exclusão
                    long idExcluido = this.idPedido;
                    BtnProximoClick( this.btnProximo, e );
                    if ( this.idPedido == idExcluido )
                    {   // era o ultimo: posiciona no novo ultimo registro
                        btnUltimo_Click( this.btnUltimo, e );
                    }
                }

                // estado
                estadoNavBar(6);
            }
        }

        /// <summary>
        /// Nothing is written unless validaDados passes. A new order (empty txtNrPedInt) is
        /// inserted with status 1 and today's date; an existing one has only obs updated. If the
        /// statement changed a row, the new id is looked up, the screen is locked, all lines are
        /// replaced from the grid and the order is reloaded from the database. If it changed no
        /// row, the form stays in edit mode.
        /// </summary>
        void BtnSalvarClick(object sender, EventArgs e)
        {   // salvar os dados
            if( validaDados())
            {
                // monta o insert
                string sSql="";
                SQLiteCommand sqlComand = new SQLiteCommand(conSqllite);
                if ( txtNrPedInt.Text == "" )
                {
                    sSql = "insert into ped_venda ( cod_emitente, nr_pedrep, data, obs, situacao, nr_tabpre, perc_desco1 ) values( " +
                           "@cod_emitente, @nr_pedrep, @data, @obs, 1, @nr_tabpre, @perc_desco1 )";
                    sqlComand.CommandText = sSql;
                    sqlComand.Parameters.AddWithValue("@cod_emitente", txtCodCliente.Text);
                    sqlComand.Parameters.AddWithValue("@nr_pedrep", txtNrPedRep.Text);
                    sqlComand.Parameters.AddWithValue("@data", DateTime.Today);
                    sqlComand.Parameters.AddWithValue("@obs", txtObs.Text);
                    sqlComand.Parameters.AddWithValue("@nr_tabpre", txtNrTabPre.Text.ToUpper());
                    // The discount goes in as text with the decimal comma turned into a dot, e.g.
                    // "2,50" becomes "2.50".
                    sqlComand.Parameters.AddWithValue("@perc_desco1", txtDesconto.Text.Replace( ",", "." ));
                }
                else
                {
                    sSql = "update ped_venda set     obs          = @obs where id = " + txtNrPedInt.Text;
                    sqlComand.CommandText = sSql;
                    sqlComand.Parameters.AddWithValue("@obs", txtObs.Text);
                }
                
                int iRetu = sqlComand.ExecuteNonQuery();

                //grava os itens do pedido
                if ( iRetu > 0 )
                {
                    // busca o id do pedido no caso de inclusão para gravar os itens
                    if ( txtNrPedInt.Text == "" )
                    {   
                        // The new id is found by client and representative order number, a pair
                        // that validaDados has just checked is not already used. int.Parse works
                        // on the client code because TxtCodClienteKeyPress admits only digits.
                        txtNrPedInt.Text = buscaPedido(int.Parse(txtCodCliente.Text), txtNrPedRep.Text).ToString();
                        // The id is parsed back from the text box, so the field and the box hold
                        // the same value from here on.
                        idPedido = int.Parse(txtNrPedInt.Text);
                    }

                    //estado
                    estadoNavBar(7);
                    
                    // habilitaCampos
                    habilitaCamposTela(this, false);

                    // faz o delete de todos os itens do pedido para reinsert todos os itens do grid
                    sSql = "delete from ped_item where ped_item.id_ped_venda = " + txtNrPedInt.Text;
                    // The lines are replaced as a whole: all existing rows of the order are
                    // deleted and each grid row is inserted again. The statements run one after
                    // another outside any transaction, so an exception inside the loop leaves only
                    // the rows inserted before it.
                    SQLiteCommand itemPedComand = new SQLiteCommand(sSql, conSqllite);
                    itemPedComand.ExecuteNonQuery();

                    //grava os itens no grid
                    foreach ( DataGridViewRow gRow in gridItens.Rows)
                    {
                    	if ( !gRow.IsNewRow && gRow.Cells["it_codigo"].Value != null )   // primeira linha nova
                    	{
                            itemPedComand.CommandText = "insert into ped_item ( id_ped_Venda, it_codigo, qtd, preco, ipi ) values (" +
                                                           txtNrPedInt.Text + ", @it_codigo, @qtd, @preco, @ipi ) ";
                            itemPedComand.Parameters.AddWithValue("@it_codigo", gRow.Cells["it_codigo"].Value.ToString());
                            // The cells hold the "N"-formatted text the grid shows, so the numbers
                            // are parsed back with the current culture before they are bound.
                            itemPedComand.Parameters.AddWithValue("@qtd", decimal.Parse(gRow.Cells["qtd"].Value.ToString()));
                            itemPedComand.Parameters.AddWithValue("@preco", decimal.Parse(gRow.Cells["preco"].Value.ToString()));
                            itemPedComand.Parameters.AddWithValue("@ipi", decimal.Parse(gRow.Cells["ipi"].Value.ToString()));
                        
                            itemPedComand.ExecuteNonQuery();
                        }
                    }

                    // mosta dados gravados
                    sSql = sSqlPedVenda + "WHERE ped_venda.id = " + txtNrPedInt.Text;
                    SQLiteCommand cmdPed = new SQLiteCommand(sSql, conSqllite);
                    mostraCampos(cmdPed);
                }
            }
        }
        /// <summary>
        /// Makes the fields read-only and reloads the current order from the database, which
        /// discards whatever was typed. When an insert is cancelled, idPedido still holds the order
        /// shown before it, so that order comes back. With idPedido 0 the lowest id is used, and on
        /// an empty table mostraCampos clears the screen, so estadoNavBar(8) takes its reset
        /// branch.
        /// </summary>
        void BtnCancelarClick(object sender, EventArgs e)
        {   // cancela eventuais modificações
            string sSql = "";
            habilitaCamposTela(this, false);

            if ( idPedido > 0 )
            {
                sSql= sSqlPedVenda + "WHERE ped_venda.id = " + idPedido.ToString() + " limit 1";
            }
            else
            {
                sSql = sSqlPedVenda + "WHERE ped_venda.id = ( SELECT Min( id ) As id FROM ped_venda ) limit 1";
            }
            SQLiteCommand cmdPed = new SQLiteCommand(sSql, conSqllite);
            mostraCampos(cmdPed);
            estadoNavBar(8);
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure with a message and, for
        /// header fields, focus on the offending box. The checks are: the client is filled in and
        /// exists; the representative order number is filled in and not yet used for that client;
        /// the price table is filled in and exists; there is at least one line; and each line's
        /// item exists, belongs to the table and has a quantity. It returns true only when every
        /// check passes.
        /// </summary>
        private bool validaDados()
        {   // validação dos dados antes de incluir alterar ou excluir um pedido
            //cria a string
            string sSql = "";
            SQLiteCommand sqlComand = new SQLiteCommand(sSql, conSqllite);
            SQLiteDataReader erreader = null;

            // verificindo a existencia do cliente
            if (txtCodCliente.Text == "")
            {
                MessageBox.Show("Informe um cliente");
                txtCodCliente.Focus();
                txtCodCliente.Select();
                return false;
            }


            sSql = "SELECT emitente.cod_emitente FROM emitente WHERE emitente.cod_emitente = @cod_emitente";
            sqlComand.CommandText = sSql;
            sqlComand.Parameters.AddWithValue("@cod_emitente", txtCodCliente.Text);
            erreader = sqlComand.ExecuteReader();

            // HasRows is enough to test existence, so the reader is closed without reading a row.
            if ( !erreader.HasRows )
            {
                MessageBox.Show("Informe um cliente valido" );
                txtCodCliente.Focus();
                txtCodCliente.Select();
                erreader.Close();
                return false;
            }
            erreader.Close();

            // verificando a existencia do nr pedido do Repesentante
            if (txtNrPedRep.Text == "")
            {
                MessageBox.Show("Infome o Numero do Pedido do Representante");
                txtNrPedRep.Focus();
                txtNrPedRep.Select();
                return false;
            }

            // verifica se o numero do pedido ja foi cadastrado
            if ( txtNrPedInt.Text == "" )
            {   // quando inclui 
                sSql = "SELECT id FROM ped_venda WHERE ped_venda.nr_pedrep = @nr_pedrep and ped_venda.cod_emitente = @cod_emitente";
            }
            else
            {   // quando modifica
                // On modify the order's own id is left out, so saving it again with its current
                // number is not taken as a duplicate.
                sSql = "SELECT id FROM ped_venda WHERE ped_venda.id <> " + txtNrPedInt.Text + " and ped_venda.nr_pedrep = @nr_pedrep and ped_venda.cod_emitente = @cod_emitente";
            }

            sqlComand.CommandText = sSql;
            sqlComand.Parameters.AddWithValue("@nr_pedrep", txtNrPedRep.Text);
            erreader = sqlComand.ExecuteReader();

            if ( erreader.HasRows )
            {
                MessageBox.Show("O Nr Pedido Rep: " + txtNrPedRep.Text + " Cliente: " + txtNomeCliente.Text  + " ja foi cadastrado" );
                txtNrPedRep.Focus();
                txtNrPedRep.Select();
                erreader.Close();
                return false;
            }
            erreader.Close();

            // verifica se foi informado a tabela de preço
            if ( txtNrTabPre.Text == "")
            {
                MessageBox.Show("Informe uma tabela de Preço");
                txtNrTabPre.Focus();
                txtNrTabPre.Select();
                return false;
            }
            sSql = "SELECT nr_tabpre FROM tb_preco WHERE tb_preco.nr_tabpre = @nr_tabpre";
            sqlComand.CommandText = sSql;
            // The table number is compared upper-cased, like the value mostraCampos displays.
            sqlComand.Parameters.AddWithValue("@nr_tabpre", txtNrTabPre.Text.ToUpper());
            erreader = sqlComand.ExecuteReader();
            if ( !erreader.HasRows )
            {
                MessageBox.Show("Informe uma tabela de preço válida");
                txtNrTabPre.Focus();
                txtNrTabPre.Select();
                erreader.Close();
                return false;
            }
            erreader.Close();

            // verificar se teve item digitado
            if ( gridItens.Rows.Count == 1 )
            {
                MessageBox.Show( "Informe os Itens do Pedido" );
                return false;
            }
            // verificar se os itens digitados existe
            foreach (DataGridViewRow gRow in gridItens.Rows)
            {
                if (!gRow.IsNewRow && gRow.Cells["it_codigo"].Value != null)
                {
                    // busca o item
                    sSql = "SELECT it_codigo FROM item WHERE item.it_codigo = @it_codigo";
                    sqlComand.CommandText = sSql;
                    sqlComand.Parameters.AddWithValue("@it_codigo", gRow.Cells["it_codigo"].Value.ToString());
                    erreader = sqlComand.ExecuteReader();

                    if ( !erreader.HasRows )
                    {
                        MessageBox.Show("Item " + gRow.Cells["it_codigo"].Value.ToString() + " não é válido"  );
                        erreader.Close();
                        return false;
                    }
                    erreader.Close();
                    // busca o item na tabela de preço selecionada
                    sSql = "SELECT it_codigo FROM preco_item WHERE nr_tabpre = @tabpre  AND it_codigo = @it_codigo";
                    sqlComand.CommandText = sSql;
                    // The table number is bound here without ToUpper; txtNrTabPre has
                    // CharacterCasing Upper, so typed text already arrives upper-cased.
                    sqlComand.Parameters.AddWithValue("@tabpre", txtNrTabPre.Text);
                    erreader = sqlComand.ExecuteReader();
                    if ( !erreader.HasRows )
                    {
                        MessageBox.Show("Item " + gRow.Cells["it_codigo"].Value.ToString() + " não pertence a Tabela de Preço " + txtNrTabPre.Text);
                        erreader.Close();
                        return false;
                    }
                    erreader.Close();
                    // buscar a quantidade arteladas
                    // verificar se tem quantidade informada
                    if ( gRow.Cells["qtd"].Value == null || gRow.Cells["qtd"].Value.ToString() == "0" || gRow.Cells["qtd"].Value.ToString() == "" )
                    {
                        MessageBox.Show( "Informe a quantidade para o Item " + gRow.Cells["it_codigo"].Value.ToString() );
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// max(id) returns a single row even on an empty table, with a NULL that becomes "" through
        /// ToString, so the method then returns 0. estadoNavBar and BtnExcluirClick use that 0 to
        /// detect an empty table.
        /// </summary>
        private long ultimoRegistro()
        {   // retorna o Ultimo ID cadastrado da Tabela Ped_Venda
            long lUltRegistro = 0;

            string sSql = "SELECT max(id) as id FROM ped_venda ";
            SQLiteCommand sqlComand = new SQLiteCommand(sSql, conSqllite);
            SQLiteDataReader reader = sqlComand.ExecuteReader();

            while (reader.Read())
            {
                if ( reader["id"].ToString() != "" )
                {
                    lUltRegistro = (long)reader["id"];
                }
            }
            reader.Close();
            return lUltRegistro;
        }
        /// <summary>
        /// Returns the id of the order with this client and representative order number, or 0 when
        /// none matches. If several matched, the last one read would be returned.
        /// </summary>
        private long buscaPedido( int iCodCliente, string sNrPedRep )
        {
            // retorna o ID do pedido do cliente e nr do pedido do representante
            long lId = 0;

            string sSql = "SELECT id FROM ped_venda Where ped_venda.cod_emitente = " +
                          iCodCliente.ToString() + 
                          "  and ped_venda.nr_pedrep    = @nr_pedrep";
            SQLiteCommand sqlComand = new SQLiteCommand(sSql, conSqllite);
            sqlComand.Parameters.AddWithValue("@nr_pedrep", sNrPedRep);
            SQLiteDataReader reader = sqlComand.ExecuteReader();

            while (reader.Read())
            {
                if ( reader["id"].ToString() != "" )
                {
                    lId = (long)reader["id"];
                }
            }
            reader.Close();
            return lId;
        }
		/// <summary>
		/// Closes the connection shared by every command in this form; the constructor opened it.
		/// </summary>
		void FrmPedidosFormClosing(object sender, FormClosingEventArgs e)
        {
            conSqllite.Close();
        }

        /// <summary>
        /// idPedido is still 0 here, so BtnAnteriorClick loads the order with the lowest id, or
        /// leaves an empty screen when the table is empty.
        /// </summary>
        void FrmPedidosLoad(object sender, EventArgs e)
        {
            // mostra o primeiro cadastrado
            BtnAnteriorClick( this.btnAnterior, e );
            // ToolTip
            toolTip1.SetToolTip(this.btnAnterior, "Vai para o registro anterior");
            toolTip1.SetToolTip(this.btnProximo, "Vai para o proximo registro");
            toolTip1.SetToolTip(this.btnLocalizar, "Pesquisa de Pedidos");
            toolTip1.SetToolTip(this.btnVaPara, "Vai para o Pedido Informado");
            toolTip1.SetToolTip(this.btnIncluir, "Inclui um novo Pedido");
            toolTip1.SetToolTip(this.btnModificar, "Modifica o Pedido Corrente");
            toolTip1.SetToolTip(this.btnExcluir, "Exclui o Pedido Corrente");
            toolTip1.SetToolTip(this.btnSalvar, "Salva o Pedido");
            toolTip1.SetToolTip(this.btnCancelar, "Cancela Alterações do Pedido");
            toolTip1.SetToolTip(this.btnCopia, "Faz uma copia do Pedido");
            toolTip1.SetToolTip(this.btnImprime, "Imprime o Pedido");
        }
//*********************** Controle da Tela*************************
        void TxtCodClienteLeave(object sender, EventArgs e)
        {
            // verifica se a caixa de texto esta editavel
            if (!txtCodCliente.ReadOnly)
            {
                //limpando o nome
                txtNomeCliente.Text    = "";
                // Runs only while the client box is editable. It clears every value that depends
                // on the client before reading the new one, so an unknown or empty code leaves
                // those boxes empty instead of keeping the previous client's data.
                txtSuframa.Text        = "";
                txtCodCondPagto.Text   = "";
                txtDescCondPagto.Text  = "";
                txtNrTabPre.Text       = "";
                txtDesconto.Text       = "";
                // cria a string de busca de Cliente da tela
                if (txtCodCliente.Text != "")
                {
                    // The comma join acts as an inner join, so a client whose payment condition
                    // has no cond_pagto row returns nothing and the cleared fields stay empty.
                    string sSqlCliente = "SELECT emitente.*, cond_pagto.descricao FROM emitente, cond_pagto WHERE emitente.cod_emitente = @cod_emitente" +
                                         " and emitente.cod_cond_pag = cond_pagto.cod_cond_pagto";
                    SQLiteCommand sqlComand = new SQLiteCommand(sSqlCliente, conSqllite);
                    sqlComand.Parameters.AddWithValue("@cod_emitente", txtCodCliente.Text);
                    SQLiteDataReader reader = sqlComand.ExecuteReader();

                    while (reader.Read())
                    {
                        txtNomeCliente.Text   = reader["nome_emit"].ToString();
                        txtSuframa.Text       = reader["cod_suframa"].ToString().Replace( ".", "" );
                        txtCodCondPagto.Text  = reader["cod_cond_pag"].ToString();
                        txtDescCondPagto.Text = reader["descricao"].ToString();
                        // The table box was cleared just above, so on the first row it is empty
                        // and gets the client's default table.
                        if ( txtNrTabPre.Text == "" )
                        {
                            txtNrTabPre.Text      = reader["nr_tabpre"].ToString().ToUpper();
                        }
                        txtDesconto.Text      = String.Format("{0:N}", reader["perc_desco1"]);
                    }
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Marking every other key as handled keeps letters and symbols out of the client code,
        /// which BtnSalvarClick and btnCopia_Click later parse with int.Parse. Backspace is let
        /// through so digits can be erased.
        /// </summary>
        void TxtCodClienteKeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsDigit(e.KeyChar) || e.KeyChar == (char)Keys.Back)
            {
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs when the user starts a new grid row. The hidden id column gets idPedido, and
        /// quantity, price and IPI start at 0 so the later parsing of those cells has a value to
        /// read.
        /// </summary>
        void GridItensDefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells["id_ped_venda"].Value     = idPedido;
            e.Row.Cells["qtd"].Value              = 0;
            e.Row.Cells["preco"].Value            = 0;
            e.Row.Cells["ipi"].Value              = 0;
        }
        /// <summary>
        /// Returns the item's description, or "" when the code is not in item.
        /// </summary>
        private string buscaDescItem( string sItCodigo )
        {
            string sDescItem = "";
            string sSqlItem = "SELECT item.desc_item FROM item WHERE item.it_codigo = @it_codigo";
            SQLiteCommand sqlItemComand = new SQLiteCommand(sSqlItem, conSqllite);
            sqlItemComand.Parameters.AddWithValue("@it_codigo", sItCodigo);
            SQLiteDataReader sqlItemReader = sqlItemComand.ExecuteReader();
            while ( sqlItemReader.Read())
            {
                sDescItem = sqlItemReader["desc_item"].ToString();
            }
            sqlItemReader.Close();
            return sDescItem;
        }

        /// <summary>
        /// Returns the item's IPI percentage formatted with "N", or "" when the code is not in
        /// item.
        /// </summary>
        private string buscaIpiItem( string sItCodigo )
        {
            string sIpi = "";
            string sSqlItem = "SELECT item.ipi FROM item WHERE item.it_codigo = @it_codigo";
            SQLiteCommand sqlItemComand = new SQLiteCommand(sSqlItem, conSqllite);
            sqlItemComand.Parameters.AddWithValue("@it_codigo", sItCodigo);
            SQLiteDataReader sqlItemReader = sqlItemComand.ExecuteReader();
            while ( sqlItemReader.Read())
            {
                sIpi = String.Format("{0:N}", sqlItemReader["ipi"]);
            }
            sqlItemReader.Close();
            return sIpi;
        }

        
        /// <summary>
        /// Works out the net unit price for an item in a price table. IPI is added to the list
        /// price and the discount percentage is then taken off the result. Example: preco_venda
        /// 100, ipi 10, desconto 5 gives 100 + 10 = 110, then 110 - 5.5 = 104.50. It returns "0"
        /// when the item is not in the table, which GridItensCellValidating reads as "not in this
        /// price table".
        /// </summary>
        private string buscaPrecoItem( string sNrTabPre, string sItCodigo, string sDesc )
        {
            string sPreco = "0";  // retorno da fução
            decimal desc  = 0;    // desconto
            decimal preco = 0;    // preço com ipi
            //cria o select
            string sSqlPrecoItem = "SELECT preco_item.preco_venda, item.ipi FROM preco_item left join item on preco_item.it_codigo = item.it_codigo " + 
                                  "WHERE preco_item.nr_tabpre = @nr_tabpre" +
                                  "   AND preco_item.it_codigo = @it_codigo ";
            // percorre o select
            SQLiteCommand sqlPrecoItemComand = new SQLiteCommand(sSqlPrecoItem, conSqllite);
            sqlPrecoItemComand.Parameters.AddWithValue("@nr_tabpre", sNrTabPre);
            sqlPrecoItemComand.Parameters.AddWithValue("@it_codigo", sItCodigo);
            SQLiteDataReader sqlPrecoItemReader = sqlPrecoItemComand.ExecuteReader();
            while ( sqlPrecoItemReader.Read())
            { 
                // existe desconto
                if ( sDesc != "" )
                {
                    // An empty discount text means no discount; any other text is parsed as a
                    // decimal.
                    desc  = decimal.Parse(sDesc);
                }

                preco = decimal.Parse( sqlPrecoItemReader["preco_venda"].ToString() );
                // ipi
                if ( decimal.Parse(sqlPrecoItemReader["ipi"].ToString() ) != 0 )
                {
                    preco += (preco * (decimal.Parse(sqlPrecoItemReader["ipi"].ToString())/100));
                }
                //formata o preco se tiver desconto
                if ( desc == 0 )
                {
                    sPreco = string.Format("{0:N}", preco);
                }
                else
                {
                	sPreco = string.Format("{0:N}",(preco - (preco * (desc / 100))));
                }
            }
            sqlPrecoItemReader.Close();
            // atribui zero se tiver vazio
            if ( sPreco == "" )
            {
                sPreco = "0";
            }
            return sPreco;
        }

        /// <summary>
        /// Looks for another row with the same item code, ignoring iLinAtual (the row being edited)
        /// and the placeholder row. It returns the first match's index, which is also kept in the
        /// iLinha field, or -1 when there is no match.
        /// </summary>
        private int buscaItemGrid( string sItem, int iLinAtual)
        {
            int iLinha = -1;
            foreach (DataGridViewRow gRow in this.gridItens.Rows)
            {
                if ( gRow.Cells["it_codigo"].Value != null && !gRow.IsNewRow)
                {
                    if ( gRow.Cells["it_codigo"].Value.ToString() == sItem && gRow.Index != iLinAtual)
                    {
                        iLinha = gRow.Index;
                        this.iLinha = gRow.Index;
                        break;
                    }
                }
            }
            return iLinha;
        }

        /// <summary>
        /// Handles two columns. After an item code edit, a deferred check upper-cases the code and
        /// removes the row if the same item is already listed. After a quantity edit,
        /// inf.calculaMultiplo adjusts the quantity for the item and table, and then the row total
        /// and the order total are recomputed.
        /// </summary>
        void GridItensCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {   // valida o multiplo do ped_venda
            //Verificar se ja esta na tabela os campos que contenham algo
            // confere depois que o grid terminar (o Mono grava a linha nova só depois do CellEndEdit)
            if(e.ColumnIndex == it_codigo.Index) this.BeginInvoke((MethodInvoker)delegate
            {
                // By the time the deferred code runs, the row may be gone or its code may be
                // empty, so both cases end the check.
                if (e.RowIndex >= gridItens.Rows.Count || gridItens.Rows[e.RowIndex].Cells["it_codigo"].Value == null) return;
                DataGridViewCell celItem = gridItens.Rows[e.RowIndex].Cells["it_codigo"];
                celItem.Value = celItem.Value.ToString().ToUpper();
                int iLinha = buscaItemGrid( celItem.Value.ToString(), e.RowIndex);
                // retornou alguma linha
                if ( iLinha > -1 )
                {
                    MessageBox.Show( "Item: " + celItem.Value.ToString() + " ja esta la Lista" );
                    // The row just edited is the one removed, so the line entered earlier keeps
                    // its quantity.
                    gridItens.Rows.RemoveAt(e.RowIndex);
                }
            });
            //verifica o multiplo
            if ( e.ColumnIndex == qtd.Index && gridItens.CurrentRow.Cells["qtd"].Value != null && gridItens.CurrentRow.Cells["it_codigo"].Value != null) 
            {   // instacia as informações
                Informacoes inf = new Informacoes();
                gridItens.CurrentRow.Cells["qtd"].Value   = string.Format("{0:N}", 
                                                           inf.calculaMultiplo(gridItens.CurrentRow.Cells["it_codigo"].Value.ToString(), txtNrTabPre.Text.ToUpper(), decimal.Parse(gridItens.CurrentRow.Cells["qtd"].Value.ToString()) )
                                                                                    );
                // EditedFormattedValue is the displayed text, so the new quantity and the
                // looked-up price are parsed back to decimal and multiplied, e.g. 10 × 104.50 =
                // 1045.00.
                gridItens.CurrentRow.Cells["total"].Value = decimal.Parse(gridItens.CurrentRow.Cells["qtd"].EditedFormattedValue.ToString()) * decimal.Parse(gridItens.CurrentRow.Cells["preco"].EditedFormattedValue.ToString());
                txtTotalPedido.Text = string.Format("{0:N}", totalPedido());
            }
        }

        /// <summary>
        /// Sending Tab moves focus past the looked-up columns, so keyboard entry goes from item
        /// code to quantity and on to the next row.
        /// </summary>
        void GridItensCellEnter(object sender, DataGridViewCellEventArgs e)
        {   // desabilita as colunas
            if ( e.ColumnIndex == desc_item.Index || e.ColumnIndex == preco.Index || e.ColumnIndex == total.Index || e.ColumnIndex == ipi.Index)
            {
                SendKeys.Send("{TAB}");
            }
        }

        /// <summary>
        /// Works only while the grid is editable. An item code is upper-cased and priced in the
        /// current table; a price of "0" cancels the validation, which keeps the editor open, and a
        /// found item fills description, price and IPI. A quantity must parse as a number or the
        /// edit is cancelled too.
        /// </summary>
        void GridItensCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // verifica se o grid esta editavel
            if ( !gridItens.ReadOnly )
            {
                // verifica o item da coluna
                if ( e.ColumnIndex == it_codigo.Index && gridItens.CurrentRow.Cells["it_codigo"].IsInEditMode )
                {
                    gridItens.CurrentRow.Cells["it_codigo"].Value = e.FormattedValue.ToString().ToUpper();
                    gridItens.RefreshEdit();
                    string sPreco = this.buscaPrecoItem(txtNrTabPre.Text.ToUpper(), e.FormattedValue.ToString().ToUpper(), txtDesconto.Text );
                    
                    if ( sPreco == "0" )
                    {
                        e.Cancel = true;
                        MessageBox.Show("O item " + e.FormattedValue.ToString().ToUpper() + " não pertence a tebela de preço " + txtNrTabPre.Text);
                    }
                    else
                    {
                        gridItens.CurrentRow.Cells["desc_item"].Value = this.buscaDescItem( e.FormattedValue.ToString().ToUpper() );
                        gridItens.CurrentRow.Cells["preco"].Value     = sPreco;
                        gridItens.CurrentRow.Cells["ipi"].Value       = this.buscaIpiItem( e.FormattedValue.ToString().ToUpper() );
                    }
                }
                // verifica a quantidade
                if ( e.ColumnIndex == this.qtd.Index && gridItens.CurrentRow.Cells["qtd"].IsInEditMode )
                {
                    decimal qtd   = 0;
                    decimal preco = 0;
                    // verificar se a a quantidade é valida
                    if ( !decimal.TryParse( e.FormattedValue.ToString(), out qtd ) )
                    {
                        MessageBox.Show("Digite somente Numeros");
                        e.Cancel = true;
                        return;
                    }
                    // validar o preço e a quantidade era exportação
                    if ( !decimal.TryParse( Convert.ToString(gridItens.CurrentRow.Cells["preco"].Value), out preco ) )
                    {
                        // Without a numeric price in the row the order total is not refreshed
                        // here. GridItensCellEndEdit recomputes it after the cell is committed.
                        return;
                    }
                    // This runs before the cell is committed, so the sum still uses the row's old
                    // total; GridItensCellEndEdit refreshes it with the new value.
                    txtTotalPedido.Text = string.Format("{0:N}", totalPedido());
                }
            }
        }
        /// <summary>
        /// Works like BtnLocalizarClick, but with the go-to dialog; an idPedido of 0 or less from
        /// the dialog means nothing was chosen.
        /// </summary>
        void BtnVaParaClick(object sender, EventArgs e)
        {
            // mostra form de Va Para
            frmPedidoVaPara frm = new frmPedidoVaPara();
            frm.ShowDialog();
            if ( frm.idPedido > 0 )
            {
                string sSqlLocaliza = "";
                // desabilita os campos
                habilitaCamposTela(this, false);

                sSqlLocaliza = sSqlPedVenda + "WHERE ped_venda.id = " + frm.idPedido.ToString();
                SQLiteCommand cmdPed = new SQLiteCommand(sSqlLocaliza, conSqllite);
                mostraCampos(cmdPed);
                // estado
                estadoNavBar(1);
            }
        }

		/// <summary>
		/// KeyPreview is set in InitializeComponent, so the form gets F3 before the focused
		/// control. The handler is called directly, so it runs whether or not btnVaPara is enabled.
		/// </summary>
		void FrmPedidosKeyDown(object sender, KeyEventArgs e)
		{
			// F3 aciona o form de Va Para
            if ( e.KeyCode.ToString() == "F3" )
            {
                BtnVaParaClick( this.btnVaPara, e );
            }
		}
        /// <summary>
        /// Works only while the client box is editable. After a client is chosen in the zoom form,
        /// every client-dependent box is filled, and the price table and discount are overwritten
        /// with the client's defaults. The LEFT JOIN keeps a client whose payment condition row is
        /// missing, with an empty description.
        /// </summary>
        private void buscaCliente()
        {   // busca o cliente usando o zoom
            // verifica se a caixa de texto esta editavel
            if (!txtCodCliente.ReadOnly)
            {
                // mostra form de Localizar
                frmZoomCliente frm = new frmZoomCliente();
                frm.Text = "Pesquisa de Clientes";
                frm.ShowDialog();
                if ( frm.cod_emitente > 0 )
                {
                    string sSql = "";
                    sSql = "SELECT emitente.cod_emitente,        emitente.nome_emit,        emitente.cod_cond_pag,        emitente.nr_tabpre,        emitente.perc_desco1,        emitente.cod_suframa,        cond_pagto.descricao " +
                           "FROM emitente left join cond_pagto on emitente.cod_cond_pag = cond_pagto.cod_cond_pagto " +
                           "WHERE emitente.cod_emitente = " + frm.cod_emitente.ToString();
                    SQLiteCommand sqlClienteComand = new SQLiteCommand(sSql, conSqllite);
                    SQLiteDataReader sqlClienteReader = sqlClienteComand.ExecuteReader();
                
                    while ( sqlClienteReader.Read())
                    {
                        txtCodCliente.Text     = sqlClienteReader["cod_emitente"].ToString();
                        txtNomeCliente.Text    = sqlClienteReader["nome_emit"].ToString();
                        txtSuframa.Text        = sqlClienteReader["cod_suframa"].ToString().Replace( ".", "" );
                        txtCodCondPagto.Text   = sqlClienteReader["cod_cond_pag"].ToString();
                        txtDescCondPagto.Text  = sqlClienteReader["descricao"].ToString();
                        txtNrTabPre.Text       = sqlClienteReader["nr_tabpre"].ToString().ToUpper();
                        txtDesconto.Text       = String.Format("{0:N}", sqlClienteReader["perc_desco1"]);
                    }
                    sqlClienteReader.Close();
                }
            }
        }

        /// <summary>
        /// Works only while the table box is editable. A null or empty choice leaves the current
        /// table in place. The discount is not recalculated here; that happens in txtNrTabPre_Leave
        /// when focus leaves the box.
        /// </summary>
        private void buscaTabelaPreco()
        {
            if ( !txtNrTabPre.ReadOnly )
            {
                // mostra form de Localizar
                frmZoomTabelaPreco frm = new frmZoomTabelaPreco();
                frm.Text = "Pesquisa de Tabela de Preço";
                frm.ShowDialog();
                if ( frm.nr_tabpre != null && frm.nr_tabpre != "")
                {
                    txtNrTabPre.Text = frm.nr_tabpre.ToUpper();
                }
            }
        }
        /// <summary>
        /// Writes the chosen code straight into the cell value, not through the editor, so the
        /// lookups in GridItensCellValidating, which need the cell in edit mode, do not run for it.
        /// The double-click handler types into the editing control instead.
        /// </summary>
        private void buscaItem()
        {
            // mostra form de Localizar
            frmZoomItem frm = new frmZoomItem();
            frm.Text = "Pesquisa de Itens";
            frm.ShowDialog();
            if ( frm.it_codigo != "" )
            {
                string sSql = "";
                sSql = "SELECT it_codigo FROM item WHERE item.it_codigo = @it_codigo";
                SQLiteCommand itemComand = new SQLiteCommand(sSql, conSqllite);
                itemComand.Parameters.AddWithValue("@it_codigo", frm.it_codigo);
                SQLiteDataReader itemReader = itemComand.ExecuteReader();

                while ( itemReader.Read())
                {
                    gridItens.CurrentRow.Cells["it_codigo"].Value = null;
                    gridItens.CurrentRow.Cells["it_codigo"].Value = itemReader["it_codigo"].ToString();
                }
                itemReader.Close();
            }
        }


        /// <summary>
        /// Double-clicking the client code opens the same search as the button next to it.
        /// </summary>
        void TxtCodClienteDoubleClick(object sender, EventArgs e)
        {
            this.buscaCliente();
        }
        
        void BtnBuscaClienteClick(object sender, EventArgs e)
        {
            this.buscaCliente();
        }
        /// <summary>
        /// Focus is moved back into the table box so that leaving it fires txtNrTabPre_Leave, which
        /// sets the discount rules for the chosen table.
        /// </summary>
        void BtnBuscaTabelaPrecoClick(object sender, EventArgs e)
        {
            this.buscaTabelaPreco();
            txtNrTabPre.Focus();
            txtNrTabPre.Select();
        }
        /// <summary>
        /// Answering anything other than Yes cancels the deletion of the row.
        /// gridItens_UserDeletedRow then updates the total for rows that were deleted.
        /// </summary>
        void GridItensUserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            if (!lCancelaEdit)
            {
                // mensagem de confirmação
                string sTexto = "Excluir os Itens Selecionados?";
                string sTitle = "Pedido de Venda";
                MessageBoxButtons botoes = MessageBoxButtons.YesNo;
                DialogResult resultado = MessageBox.Show(sTexto, sTitle, botoes);

                if (resultado != DialogResult.Yes)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Items are priced by client and table, so no cell can be edited until both boxes are
        /// filled in.
        /// </summary>
        void GridItensCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if ( !podeEditarGrid())
            {
                MessageBox.Show("informe o Cliente e a Tabela de Preço");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Checks only that both boxes have text; whether the client and table exist is checked in
        /// validaDados.
        /// </summary>
        public bool podeEditarGrid()
        {   // valida se pode editar o grid
            if (this.txtCodCliente.Text != "" && txtNrTabPre.Text != "")
                return true;
            
            return false;
        }

		/// <summary>
		/// Restores the normal cursor when the pointer leaves a cell, undoing the magnifier set in
		/// GridItensCellMouseMove.
		/// </summary>
		void GridItensCellMouseLeave(object sender, DataGridViewCellEventArgs e)
		{
            this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// The magnifier appears only over the item column of an editable grid, the same condition
		/// under which a double-click opens the item search.
		/// </summary>
		void GridItensCellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
		{
            if (e.ColumnIndex == it_codigo.Index && !gridItens.ReadOnly )
            {
                this.Cursor = cr;
            }
            else
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

        /// <summary>
        /// Adds up the total cells of every real row, skipping the placeholder and empty cells, and
        /// parses each as double in the current culture. Example: rows with 37.50 and 12.00 give
        /// 49.5.
        /// </summary>
        private double totalPedido()
        {   // totaliza o valor do pedido
            double dTotal = 0;
            foreach (DataGridViewRow gRow in this.gridItens.Rows)
            {
                if ( !gRow.IsNewRow )
                {
                    if ( gRow.Cells["total"].Value != null )
                    {
                        dTotal = dTotal + double.Parse(gRow.Cells["total"].Value.ToString());
                    }
                }
            }

            return dTotal;
        }

        /// <summary>
        /// Reloads the order on screen from the database by idPedido and does nothing when no order
        /// is shown.
        /// </summary>
        public void refreshPedido()
        {
            if ( txtNrPedInt.Text != "" )
            {
                string sSql = sSqlPedVenda + "WHERE ped_venda.id = " + this.idPedido.ToString();
                SQLiteCommand cmdPed = new SQLiteCommand(sSql, conSqllite);
                mostraCampos(cmdPed);
            }
        }
		
        /// <summary>
        /// After a confirmed row deletion the order total is recomputed without the removed line.
        /// </summary>
        void gridItens_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
		{
            this.txtTotalPedido.Text = string.Format("{0:N}", totalPedido());
		}
		/// <summary>
		/// Moves the grid's current cell to the row index kept in iLinha by buscaItemGrid; that
		/// index must be a row that still exists.
		/// </summary>
		void button1_Click(object sender, EventArgs e)
		{
            this.gridItens.CurrentCell = this.gridItens.Rows[this.iLinha].Cells["it_codigo"];
            this.gridItens.Rows[this.iLinha].Cells["it_codigo"].Selected = true;
		}

        /// <summary>
        /// Sets the discount rules for the current price table. If the table has usa_desconto set
        /// to 'true', the discount box stays editable and starts at the table's desconto_maximo.
        /// Otherwise the discount becomes the client's perc_desco1 and the box is locked. New
        /// values are written only while the box is editable, so an order merely being viewed keeps
        /// its stored discount.
        /// </summary>
        private void leaveNrTabPre()
        {
            string sSql = "";
            sSql = "SELECT desconto_maximo FROM tb_preco WHERE tb_preco.nr_tabpre = @nr_tabpre" +
                   "   AND tb_preco.usa_desconto = 'true'";
            SQLiteCommand sqlComand = new SQLiteCommand(sSql, conSqllite);
            sqlComand.Parameters.AddWithValue("@nr_tabpre", txtNrTabPre.Text.ToUpper());
            SQLiteDataReader reader = sqlComand.ExecuteReader();

            if (!reader.HasRows)
            {
                // "0" stays as the discount when there is no client to read one from.
                if (!txtDesconto.ReadOnly)
                {
                    txtDesconto.Text = "0";
                }
                reader.Close();
                // busca o desconto do cliente
                if ( txtCodCliente.Text != "" )
                {
			        sSql = "SELECT emitente.perc_desco1 FROM emitente WHERE emitente.cod_emitente = @cod_emitente";
			        sqlComand.CommandText = sSql;
			        sqlComand.Parameters.AddWithValue("@cod_emitente", txtCodCliente.Text);
			        reader     = sqlComand.ExecuteReader();
			        while( reader.Read())
			        {
				        //pega o desconto
                        if (!txtDesconto.ReadOnly)
                        {
                            txtDesconto.Text = String.Format("{0:N}", reader["perc_desco1"]);
                        }
			        }
                    reader.Close();
                }
                // The box ends read-only here, so the discount cannot be typed for a table that
                // does not allow one.
                txtDesconto.ReadOnly = true;        
            }
            else
            {
              while (reader.Read())
              {
                  if (!txtDesconto.ReadOnly)
                  {
                      txtDesconto.Text = String.Format("{0:N}", reader["desconto_maximo"]);
                  }
              }
              reader.Close();
              // With a discount-enabled table the user may type a value, which txtDesconto_Leave
              // then limits.
              txtDesconto.ReadOnly = false;        
            }
        }
		void txtNrTabPre_Leave(object sender, EventArgs e)
		{
		    leaveNrTabPre();
		}

		/// <summary>
		/// Checks a typed discount against the table's maximum. Non-numeric text is reset to "0",
		/// and dDesconto stays 0, so no limit applies. Example: maximum 10, typed 12 gives a
		/// message and the box is set to 10.00.
		/// </summary>
		void txtDesconto_Leave(object sender, EventArgs e)
		{
            // validação do desconto maximo
            if ( !txtDesconto.ReadOnly )
            {
                decimal dDesconto = 0;
                if ( !decimal.TryParse( txtDesconto.Text, out dDesconto ) )
                {
                    MessageBox.Show("Digite somente Numeros");
                    txtDesconto.Text = "0";
                }
                string sSql = "";
                sSql = "SELECT desconto_maximo FROM tb_preco WHERE tb_preco.nr_tabpre = @nr_tabpre ";
                SQLiteCommand sqlComand = new SQLiteCommand(sSql, conSqllite);
                sqlComand.Parameters.AddWithValue("@nr_tabpre", txtNrTabPre.Text.ToUpper());
                SQLiteDataReader reader = sqlComand.ExecuteReader();

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // The maximum is read for any table row found, whether or not usa_desconto
                        // is set.
                        if ( decimal.Parse( reader["desconto_maximo"].ToString() ) < dDesconto )
                        {
                            MessageBox.Show("Desconto Maximo é de: " + reader["desconto_maximo"].ToString() );
                            txtDesconto.Text = String.Format("{0:N}", reader["desconto_maximo"]);
                        }
                    }
                }
                reader.Close();
            }
		}
		
		
		/// <summary>
		/// Loads an order's header and lines into a new, unsaved order for another client,
		/// representative order number and price table. For each header row found, the form enters
		/// insert mode, fills the destination values, applies the table's discount rules, and then
		/// adds the source lines with their stored quantity, price and IPI. Nothing is written; the
		/// user must save, and validaDados then checks that every item belongs to the new table.
		/// Errors are shown and then thrown again to the caller.
		/// </summary>
		private void copiaPedido(int iNrPedInt, int iClientDest, string sNrPedRepDest, string sNrTabPreDest )
		{
            try
            {
                    decimal   dpreco = 0;
                    // busca o pedido e os itens do pedido
                    string      sSqlCopiaPedido  = "SELECT ped_venda.* FROM ped_venda WHERE ped_venda.id = " + iNrPedInt;
                    string      sSqlCopiaItemPed = "SELECT ped_item.*, item.desc_item FROM ped_item left join item on item.it_codigo = ped_item.it_codigo WHERE ped_item.id_ped_venda = " + iNrPedInt;
                    SQLiteCommand copiaPedidoComand  = new SQLiteCommand(sSqlCopiaPedido, conSqllite);
                    SQLiteCommand copiaItemPedComand = new SQLiteCommand(sSqlCopiaItemPed, conSqllite);

                    SQLiteDataReader copiaPedidoReader  = copiaPedidoComand.ExecuteReader();
                    
                    // monta o novo pedido
                    while (copiaPedidoReader.Read())
                    {
                        //inclui o novo pedido
                        this.BtnIncluirClick(null,null);
                        
                        // monta o insert
                        txtCodCliente.Text = iClientDest.ToString();
                        // Only the code is set, and TxtCodClienteLeave does not run, so the client
                        // name and payment condition boxes stay empty until the client box is
                        // left.
                        txtNrPedRep.Text   = sNrPedRepDest;
                        txtNrTabPre.Text   = sNrTabPreDest;
                        txtData.Text       = DateTime.Today.ToShortDateString();
                        txtSituacao.Text   = "Não Enviado";
                        // The handler ignores its arguments, so null sender and event args are
                        // enough; it sets the discount for the destination table.
                        txtNrTabPre_Leave(null,null);
                        
                        copiaItemPedComand.CommandText = sSqlCopiaItemPed;

                        SQLiteDataReader copiaItemReader = copiaItemPedComand.ExecuteReader();

                        // mostra os itens do pedido para incluir no pedido novo
				        while (copiaItemReader.Read())
				        {
					       dpreco = decimal.Parse(copiaItemReader["preco"].ToString());
					       // idPedido still holds the source order's id, which goes only into the
					       // hidden column; BtnSalvarClick takes the order id from txtNrPedInt.
					       gridItens.Rows.Add( idPedido.ToString(),
										        copiaItemReader["it_codigo"].ToString(),
										        copiaItemReader["desc_item"].ToString(),
										        String.Format("{0:N}", copiaItemReader["qtd"]),
										        String.Format("{0:N}", dpreco),
										        String.Format("{0:N}", (decimal.Parse(copiaItemReader["qtd"].ToString()) * dpreco )),
										        String.Format("{0:N}", copiaItemReader["ipi"])
									          );
				        }
				        copiaItemReader.Close();
			        }
                    copiaPedidoReader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show( ex.Message );
                throw;
            }
		}
		
		/// <summary>
		/// The copy dialog starts with the current client and table and an empty representative
		/// order number. A true bCopia after it closes means the user confirmed, and copiaPedido
		/// then builds the new order from the one on screen.
		/// </summary>
		void btnCopia_Click(object sender, EventArgs e)
		{
		    // abre a tela de cópia
			frmPedidoCopia frm = new frmPedidoCopia();
			frm.iCliente = int.Parse(txtCodCliente.Text);
		    frm.sNrPedRep = "";
		    frm.sNrTabPre = txtNrTabPre.Text;
		    frm.ShowDialog();
		    
		    // se confirmou copiar o pedido
		    if ( frm.bCopia )
		    {
		        copiaPedido(int.Parse(txtNrPedInt.Text), frm.iCliente, frm.sNrPedRep, frm.sNrTabPre);
		    }
		}
		
		/// <summary>
		/// Opens the item search only when the grid is editable, client and table are filled, and
		/// the double-click was on the item column. If the chosen code is not found in item, the
		/// loop does not run and the cell stays as it was.
		/// </summary>
		void GridItensCellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
            if ( !gridItens.ReadOnly && podeEditarGrid() && e.ColumnIndex == it_codigo.Index )
            {
                // mostra form de Localizar
                frmZoomItem frm = new frmZoomItem();
                frm.Text = "Pesquisa de Itens";
                frm.ShowDialog();
                if ( frm.it_codigo != "" )
                {
                    string sSql = "";
                    sSql = "SELECT it_codigo FROM item WHERE item.it_codigo = @it_codigo";
                    SQLiteCommand itemComand = new SQLiteCommand(sSql, conSqllite);
                    itemComand.Parameters.AddWithValue("@it_codigo", frm.it_codigo);
                    SQLiteDataReader itemReader = itemComand.ExecuteReader();

                    while ( itemReader.Read())
                    {
                        // no editor da célula, como se digitado: a validação preenche descrição, preço e IPI
                        gridItens.BeginEdit(true);
                        gridItens.EditingControl.Text = itemReader["it_codigo"].ToString();
                    }
                    itemReader.Close();
                }
            }
		}
		/// <summary>
		/// Create a new PDF cabeçario rel de pedido.
		/// </summary>
		private void cabRel(bool bNovaPagina, ref PdfDocument document, ref PdfPage page, ref XGraphics gfx, ref XRect rect, ref XFont font, ref XBrush brush, ref XPen pen, ref XStringFormat format, SQLiteDataReader reader)
		{
			// Draws the order header and the item column titles. With bNovaPagina true it adds a
			// page and a new XGraphics; otherwise it draws on the page and graphics it was given.
			// The ref parameters let the caller see the new page, graphics, rect and font.
			// Vertical position lives in the iLinha field, which starts at 64 below the logo.
			SituacaoPedido st = new SituacaoPedido();
			
			if ( bNovaPagina )
			{
				page = document.AddPage();
			}
			
			page.Orientation = PdfSharp.PageOrientation.Portrait;
			if ( bNovaPagina )
			{
			    gfx = XGraphics.FromPdfPage(page);
			}
			// The logo is read from logoRel.jpg in the working directory and drawn at the top left
			// of every page.
			gfx.DrawImage( XImage.FromFile("logoRel.jpg"), 15, 10 );

	        iLinha = 64;
	        gfx.DrawLine(pen, 5, iLinha, (double) page.Width - 5, iLinha);	
	        iLinha += 4;
	        font = new XFont("Verdana", 10, XFontStyleEx.Bold);
	        format.Alignment = XStringAlignment.Near;
	        rect = new XRect(15, iLinha, 50, iTamLinha);
			gfx.DrawString("Nr Pedido Interno: " + reader["id"].ToString(), font, brush, rect, format);
            rect = new XRect(250, iLinha, 50, iTamLinha);
			gfx.DrawString( "Data: " + String.Format("{0:dd/MM/yyyy}", reader["data"]), font, brush, rect, format);
            rect = new XRect(425, iLinha, 50, iTamLinha);
			gfx.DrawString("Pedido EMS: " +  reader["num_pedido"].ToString(), font, brush, rect, format);
			
			// Each header row sits iTamLinha + 5 = 17 points below the one before it.
			iLinha = iLinha + iTamLinha + 5;
            rect = new XRect(15, iLinha, 50, iTamLinha);
            gfx.DrawString("Nr Pedido Repres: " + reader["nr_pedrep"].ToString(), font, brush, rect, format);
            rect = new XRect(425, iLinha, 50, iTamLinha);
            gfx.DrawString("Situação: " + st.situacaoPedido(reader["sit_ped"].ToString() ), font, brush, rect, format);
		    
            iLinha = iLinha + iTamLinha + 5;
		    rect = new XRect(15, iLinha, 50, iTamLinha);
			gfx.DrawString("Cliente: " + reader["nome_emit"].ToString() + "      " +  reader["cod_emitente"].ToString(), font, brush, rect, format);
            
            iLinha = iLinha + iTamLinha + 5;
            rect = new XRect(15, iLinha, 50, iTamLinha);
            // The CNPJ is parsed as a whole number and masked into 14 digits, e.g. 12345678000195
            // prints as 12.345.678/0001-95. Text that is empty or has separators makes long.Parse
            // throw.
            gfx.DrawString("CNPJ: " + String.Format("{0:00\\.000\\.000\\/0000\\-00}", long.Parse(reader["cnpj"].ToString())), font, brush, rect, format);
            
            iLinha = iLinha + iTamLinha + 5;
            rect = new XRect(15, iLinha, 50, iTamLinha);
			gfx.DrawString("Tabela Preço: " + reader["nr_tabpre"].ToString(), font, brush, rect, format);
            rect = new XRect(250, iLinha, 50, iTamLinha);
            format.Alignment = XStringAlignment.Near;
			gfx.DrawString("Desconto: " + String.Format("{0:N}", reader["perc_desco1"]), font, brush, rect, format);
            
            iLinha = iLinha + iTamLinha + 5;
            rect = new XRect(15, iLinha, 50, iTamLinha);
            gfx.DrawString( "Condição Pagamento: " + reader["cod_cond_pag"].ToString() + " - " + reader["descricao"].ToString(), font, brush, rect, format);
		    
			iLinha = iLinha + iTamLinha + 5;
            rect = new XRect(15, iLinha, 50, iTamLinha);
            gfx.DrawString("Observações: ", font, brush, rect, format);
            
            font = new XFont("Verdana", 10, XFontStyleEx.Regular);
            StringTools st1 = new StringTools();
            // st1.quebraEmLinhas splits the observation with a limit of 90; each piece is drawn at
            // x 95, starting on the same row as the "Observações:" label.
            ArrayList arrayObs = st1.quebraEmLinhas( reader["obs"].ToString(), 90 );
            foreach ( string linObs in arrayObs )
            {
                rect = new XRect(95, iLinha, 400, iTamLinha);
                gfx.DrawString(linObs, font, brush, rect, format);
                iLinha = iLinha + iTamLinha + 5;
            }
            // Undoing one step and adding one after means the label row is passed by one step per
            // observation line, with at least one step: 0 or 1 line moves 17 points, 3 lines move
            // 51.
            if ( arrayObs.Count > 0 )
            {
                iLinha = iLinha - iTamLinha - 5;
            }
            iLinha = iLinha + iTamLinha + 5;
            gfx.DrawLine(pen, 5, iLinha, (double) page.Width - 5, iLinha);	
	        iLinha += 2;
	        rect = new XRect( 0, iLinha, page.Width, iTamLinha);
	        font = new XFont("Verdana", 8, XFontStyleEx.Bold);
	        format.Alignment = XStringAlignment.Center;
	        gfx.DrawString("ITENS", font, brush, rect, format);
			iLinha += iTamLinha;
	        gfx.DrawLine(pen, 5, iLinha, (double) page.Width - 5, iLinha);
				
	        iLinha += 2;
	        // cabeçalho itens
	        font = new XFont("Verdana", 8, XFontStyleEx.Bold);
	        format.Alignment = XStringAlignment.Near;
		    rect = new XRect(15, iLinha, 50, iTamLinha);
			gfx.DrawString("Item", font, brush, rect, format);
            rect = new XRect(85, iLinha, 50, iTamLinha);
			gfx.DrawString("Descrição", font, brush, rect, format);
            rect = new XRect(345, iLinha, 50, iTamLinha);
			gfx.DrawString("Quantidade", font, brush, rect, format);
            rect = new XRect(425, iLinha, 50, iTamLinha);
			gfx.DrawString("Unit Liq.", font, brush, rect, format);
            rect = new XRect(500, iLinha, 50, iTamLinha);
			gfx.DrawString("Total Liq.", font, brush, rect, format);
            rect = new XRect(555, iLinha, 50, iTamLinha);
			gfx.DrawString("% IPI.", font, brush, rect, format);

			iLinha += iTamLinha;
	        gfx.DrawLine(pen, 5, iLinha, (double) page.Width - 5, iLinha);
            
        	// Leaves iLinha one row above where the first item goes, because the item loop adds
        	// iTamLinha before drawing each item.
        	iLinha = iLinha - iTamLinha +2;
		}
		
		/// <summary>
		/// Prints the order on screen to Pedido&lt;id&gt;.pdf in the working directory and opens
		/// the file. It does nothing when no order is loaded and stops with a message when that
		/// file is already open.
		/// </summary>
		void btnImprime_Click(object sender, EventArgs e)
		{
		    //valida se existe pedido carregado na tela
		    if ( txtNrPedInt.Text != "" )
		    {
		        decimal dTotalizaItem = 0;
		        decimal dTotal = 0;
		        decimal dQtd   = 0;
		        // apaga os aquivos pdf
		        string[] fileNames = Directory.GetFiles( Directory.GetCurrentDirectory(), "*.pdf");
		        Arquivo arq = new Arquivo();
				foreach ( string fileName in fileNames)
				{
					// arq.IsFileOpen is checked before each delete, so a PDF still open elsewhere
					// is kept.
					if ( !arq.IsFileOpen(fileName) )
						File.Delete(fileName);
				}
		        
				string      sArq = Directory.GetCurrentDirectory() + "\\Pedido" + txtNrPedInt.Text + ".pdf";
				//Verifica se o arquivo esta Aberto
		        if ( arq.IsFileOpen(sArq) )
		        {
		        	MessageBox.Show("O Arquivo: " + sArq + " ja esta aberto.");
		        }
		        else
		        {
			        string      sSqlImprime = sSqlPedVenda + "WHERE ped_venda.id = " + txtNrPedInt.Text;
			        SQLiteCommand sqlPedVendaComand = new SQLiteCommand(sSqlImprime, conSqllite);
			        SQLiteCommand sqlPedItemComand = new SQLiteCommand(conSqllite);
			
			        SQLiteDataReader sqlPedVendaReader = sqlPedVendaComand.ExecuteReader();
			        
			        //verifica a Existe o Pedido
			        while (sqlPedVendaReader.Read())
			        {
				        // Create a new PDF document
				        PdfDocument document = new PdfDocument();
				        document.Info.Title = "Pedido Meltavo";
				
				        // Create an empty page
				        PdfPage page = document.AddPage();
				        page.Orientation = PdfSharp.PageOrientation.Portrait;
				        // Get an XGraphics object for drawing
				        XGraphics gfx = XGraphics.FromPdfPage(page);
				        // Create a font
				        XRect rect = new XRect(0, iLinha, page.Width, iTamLinha);
				        XFont  font = new XFont("Verdana", 10, XFontStyleEx.Bold);
				        XBrush  brush = XBrushes.Black;
				        XStringFormat format = new XStringFormat();
				        XPen linePen = new XPen(XColors.Black, 0.5);

				        //imprime o cabeçalho
				        this.cabRel(false, ref document, ref page, ref gfx, ref rect, ref font, ref brush, ref linePen, ref format, sqlPedVendaReader);
				        // faz a busca dos itens
				        sqlPedItemComand.CommandText = "SELECT ped_item.*, item.desc_item from ped_item left join item on ped_item.it_codigo = item.it_codigo WHERE ped_item.id_ped_venda = " + sqlPedVendaReader["id"].ToString();
				        //mostra os itens
				        SQLiteDataReader sqlPedItemReader = sqlPedItemComand.ExecuteReader();
				        //percorre os itens
				        while (sqlPedItemReader.Read())
				        {
				            // Each item moves down one row. At 830 or more, cabRel starts a new
				            // page, and one more row is added because cabRel leaves the position
				            // one row above the first item.
				            iLinha = iLinha + iTamLinha;
				            // valida a quebra do cabeçalho
				            if ( iLinha >= iLinQuebra )
				            {
				                // quebra o cabeçalho
                                this.cabRel(true, ref document, ref page, ref gfx, ref rect, ref font, ref brush, ref linePen, ref format, sqlPedVendaReader);
				                iLinha = iLinha + iTamLinha;
				            }
				            
				            // Line totals, the order total and the quantity total are kept in
				            // decimal, so the printed totals are the exact sums of qtd × preco.
				            dTotalizaItem  = decimal.Parse(sqlPedItemReader["qtd"].ToString()) * decimal.Parse(sqlPedItemReader["preco"].ToString());
			                dTotal   = dTotal + dTotalizaItem;
			                dQtd     = dQtd + decimal.Parse(sqlPedItemReader["qtd"].ToString());
			                
			                font = new XFont("Verdana", 8, XFontStyleEx.Regular);
			                
			                format.Alignment = XStringAlignment.Near;
				            rect = new XRect(15, iLinha, 50, iTamLinha);
			                gfx.DrawString( sqlPedItemReader["it_codigo"].ToString(), font, brush, rect, format);
				            rect = new XRect(85, iLinha, 50, iTamLinha);
			                gfx.DrawString( sqlPedItemReader["desc_item"].ToString(), font, brush, rect, format);

                            // With Far alignment the text ends at the right edge of each 50-point
                            // rect, which lines the numbers up on the right.
                            format.Alignment = XStringAlignment.Far;
			                rect = new XRect(345, iLinha, 50, iTamLinha);
				            gfx.DrawString( sqlPedItemReader["qtd"].ToString(), font, brush, rect, format);
			                rect = new XRect(410, iLinha, 50, iTamLinha);
				            gfx.DrawString( String.Format("{0:N}", sqlPedItemReader["preco"]) , font, brush, rect, format);
			                rect = new XRect(495, iLinha, 50, iTamLinha);
				            gfx.DrawString( String.Format("{0:N}", dTotalizaItem), font, brush, rect, format);
				            rect = new XRect(535, iLinha, 50, iTamLinha);
				            gfx.DrawString( String.Format("{0:N}", sqlPedItemReader["ipi"]), font, brush, rect, format);
				        }
				        sqlPedItemReader.Close();
				        // The totals row goes one row below the last item, after a full-width
				        // rule.
				        iLinha += iTamLinha;
		                gfx.DrawLine(linePen, 5, iLinha, (double) page.Width - 5, iLinha);	
		                iLinha += 2;
		                rect = new XRect(15, iLinha, 50, iTamLinha);
				        font = new XFont("Verdana", 8, XFontStyleEx.Bold);
				        format.Alignment = XStringAlignment.Near;
						gfx.DrawString("Total", font, brush, rect, format);
                        format.Alignment = XStringAlignment.Far;
				        rect = new XRect(345, iLinha, 50, iTamLinha);
						gfx.DrawString( dQtd.ToString(), font, brush, rect, format);
						rect = new XRect(495, iLinha, 50, iTamLinha);
						gfx.DrawString( String.Format("{0:N}", dTotal) , font, brush, rect, format);

				        iLinha += iTamLinha;
                        gfx.DrawLine(linePen, 5, iLinha, (double) page.Width - 5, iLinha);	
				        //ferchar o arquivo
				        document.Save(sArq);
				        // abre o arquivo
				        Process.Start( sArq );
			        }
			        sqlPedVendaReader.Close();
		        }
		    }
		}
		
		/// <summary>
		/// Always loads the lowest id, whatever is on screen, and sets the same button state as
		/// Anterior.
		/// </summary>
		void btnPrimeiro_Click(object sender, EventArgs e)
		{
            try
            {
                string sSqlPrimeiro = "";
                sSqlPrimeiro = sSqlPedVenda + "WHERE ped_venda.id = ( SELECT Min( id ) As id FROM ped_venda ) ";
                SQLiteCommand cmdPed = new SQLiteCommand(sSqlPrimeiro, conSqllite);
                mostraCampos(cmdPed);
                estadoNavBar(1);
            }
            catch (SQLiteException err)
            {
                MessageBox.Show("Erro de acesso aos dados " + err.Message, "Erro");
            } 
		}
		
		/// <summary>
		/// Always loads the highest id and sets the same button state as Proximo; BtnExcluirClick
		/// also calls it after the last order is deleted.
		/// </summary>
		void btnUltimo_Click(object sender, EventArgs e)
		{
            try
            {
                string sSqlUltimo = "";
            	sSqlUltimo = sSqlPedVenda + "WHERE ped_venda.id = ( SELECT Max( id ) As id FROM ped_venda ) ";
                SQLiteCommand cmdPed = new SQLiteCommand(sSqlUltimo, conSqllite);
                mostraCampos(cmdPed);
                estadoNavBar(2);
            }
            catch (SQLiteException err)
            {
                MessageBox.Show("Erro de acesso aos dados " + err.Message, "Erro");
            } 
		}
		
		/// <summary>
		/// Builds the controls and connects every event handler named above. The grid starts
		/// read-only, with a hidden id column followed by item, description, quantity, price, total
		/// and IPI. Boxes with TabStop false are the ones habilitaCamposTela never makes editable,
		/// and KeyPreview lets the form see F3 first.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPedidos));
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnImprime = new System.Windows.Forms.Button();
			this.btnCopia = new System.Windows.Forms.Button();
			this.btnVaPara = new System.Windows.Forms.Button();
			this.btnLocalizar = new System.Windows.Forms.Button();
			this.btnCancelar = new System.Windows.Forms.Button();
			this.btnSalvar = new System.Windows.Forms.Button();
			this.btnExcluir = new System.Windows.Forms.Button();
			this.btnModificar = new System.Windows.Forms.Button();
			this.btnIncluir = new System.Windows.Forms.Button();
			this.btnAnterior = new System.Windows.Forms.Button();
			this.btnProximo = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label11 = new System.Windows.Forms.Label();
			this.txtTotalPedido = new System.Windows.Forms.TextBox();
			this.gridItens = new System.Windows.Forms.DataGridView();
			this.id_ped_venda = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.it_codigo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.desc_item = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.qtd = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.preco = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.total = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ipi = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPedido = new System.Windows.Forms.TabPage();
			this.txtSuframa = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.txtSitPed = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.txtNumPedido = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.txtDesconto = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.btnBuscaTabelaPreco = new System.Windows.Forms.Button();
			this.btnBuscaCliente = new System.Windows.Forms.Button();
			this.txtDataEnvio = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txtDescCondPagto = new System.Windows.Forms.TextBox();
			this.txtNrTabPre = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtCodCondPagto = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtSituacao = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtData = new System.Windows.Forms.TextBox();
			this.txtNomeCliente = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtCodCliente = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtNrPedRep = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtNrPedInt = new System.Windows.Forms.TextBox();
			this.tabObs = new System.Windows.Forms.TabPage();
			this.txtObs = new System.Windows.Forms.TextBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnPrimeiro = new System.Windows.Forms.Button();
			this.btnUltimo = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridItens)).BeginInit();
			this.tabControl.SuspendLayout();
			this.tabPedido.SuspendLayout();
			this.tabObs.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.btnUltimo);
			this.panel1.Controls.Add(this.btnPrimeiro);
			this.panel1.Controls.Add(this.btnImprime);
			this.panel1.Controls.Add(this.btnCopia);
			this.panel1.Controls.Add(this.btnVaPara);
			this.panel1.Controls.Add(this.btnLocalizar);
			this.panel1.Controls.Add(this.btnCancelar);
			this.panel1.Controls.Add(this.btnSalvar);
			this.panel1.Controls.Add(this.btnExcluir);
			this.panel1.Controls.Add(this.btnModificar);
			this.panel1.Controls.Add(this.btnIncluir);
			this.panel1.Controls.Add(this.btnAnterior);
			this.panel1.Controls.Add(this.btnProximo);
			this.panel1.Location = new System.Drawing.Point(4, 4);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(701, 41);
			this.panel1.TabIndex = 0;
			// 
			// btnImprime
			// 
			this.btnImprime.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnImprime.Image = ((System.Drawing.Image)(resources.GetObject("btnImprime.Image")));
			this.btnImprime.Location = new System.Drawing.Point(430, 2);
			this.btnImprime.Name = "btnImprime";
			this.btnImprime.Size = new System.Drawing.Size(35, 35);
			this.btnImprime.TabIndex = 10;
			this.btnImprime.UseVisualStyleBackColor = true;
			this.btnImprime.Click += new System.EventHandler(this.btnImprime_Click);
			// 
			// btnCopia
			// 
			this.btnCopia.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnCopia.Image = ((System.Drawing.Image)(resources.GetObject("btnCopia.Image")));
			this.btnCopia.Location = new System.Drawing.Point(395, 2);
			this.btnCopia.Name = "btnCopia";
			this.btnCopia.Size = new System.Drawing.Size(35, 35);
			this.btnCopia.TabIndex = 9;
			this.btnCopia.UseVisualStyleBackColor = true;
			this.btnCopia.Click += new System.EventHandler(this.btnCopia_Click);
			// 
			// btnVaPara
			// 
			this.btnVaPara.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnVaPara.Image = ((System.Drawing.Image)(resources.GetObject("btnVaPara.Image")));
			this.btnVaPara.Location = new System.Drawing.Point(179, 2);
			this.btnVaPara.Name = "btnVaPara";
			this.btnVaPara.Size = new System.Drawing.Size(35, 35);
			this.btnVaPara.TabIndex = 3;
			this.btnVaPara.UseVisualStyleBackColor = true;
			this.btnVaPara.Click += new System.EventHandler(this.BtnVaParaClick);
			// 
			// btnLocalizar
			// 
			this.btnLocalizar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnLocalizar.Image = ((System.Drawing.Image)(resources.GetObject("btnLocalizar.Image")));
			this.btnLocalizar.Location = new System.Drawing.Point(144, 2);
			this.btnLocalizar.Name = "btnLocalizar";
			this.btnLocalizar.Size = new System.Drawing.Size(35, 35);
			this.btnLocalizar.TabIndex = 2;
			this.btnLocalizar.UseVisualStyleBackColor = true;
			this.btnLocalizar.Click += new System.EventHandler(this.BtnLocalizarClick);
			// 
			// btnCancelar
			// 
			this.btnCancelar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnCancelar.Enabled = false;
			this.btnCancelar.Image = ((System.Drawing.Image)(resources.GetObject("btnCancelar.Image")));
			this.btnCancelar.Location = new System.Drawing.Point(360, 2);
			this.btnCancelar.Name = "btnCancelar";
			this.btnCancelar.Size = new System.Drawing.Size(35, 35);
			this.btnCancelar.TabIndex = 8;
			this.btnCancelar.UseVisualStyleBackColor = true;
			this.btnCancelar.Click += new System.EventHandler(this.BtnCancelarClick);
			// 
			// btnSalvar
			// 
			this.btnSalvar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnSalvar.Enabled = false;
			this.btnSalvar.Image = ((System.Drawing.Image)(resources.GetObject("btnSalvar.Image")));
			this.btnSalvar.Location = new System.Drawing.Point(325, 2);
			this.btnSalvar.Name = "btnSalvar";
			this.btnSalvar.Size = new System.Drawing.Size(35, 35);
			this.btnSalvar.TabIndex = 7;
			this.btnSalvar.UseVisualStyleBackColor = true;
			this.btnSalvar.Click += new System.EventHandler(this.BtnSalvarClick);
			// 
			// btnExcluir
			// 
			this.btnExcluir.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnExcluir.Enabled = false;
			this.btnExcluir.Image = ((System.Drawing.Image)(resources.GetObject("btnExcluir.Image")));
			this.btnExcluir.Location = new System.Drawing.Point(290, 2);
			this.btnExcluir.Name = "btnExcluir";
			this.btnExcluir.Size = new System.Drawing.Size(35, 35);
			this.btnExcluir.TabIndex = 6;
			this.btnExcluir.UseVisualStyleBackColor = true;
			this.btnExcluir.Click += new System.EventHandler(this.BtnExcluirClick);
			// 
			// btnModificar
			// 
			this.btnModificar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnModificar.Enabled = false;
			this.btnModificar.Image = ((System.Drawing.Image)(resources.GetObject("btnModificar.Image")));
			this.btnModificar.Location = new System.Drawing.Point(255, 2);
			this.btnModificar.Name = "btnModificar";
			this.btnModificar.Size = new System.Drawing.Size(35, 35);
			this.btnModificar.TabIndex = 5;
			this.btnModificar.UseVisualStyleBackColor = true;
			this.btnModificar.Click += new System.EventHandler(this.BtnModificarClick);
			// 
			// btnIncluir
			// 
			this.btnIncluir.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnIncluir.Image = ((System.Drawing.Image)(resources.GetObject("btnIncluir.Image")));
			this.btnIncluir.Location = new System.Drawing.Point(220, 2);
			this.btnIncluir.Name = "btnIncluir";
			this.btnIncluir.Size = new System.Drawing.Size(35, 35);
			this.btnIncluir.TabIndex = 4;
			this.btnIncluir.UseVisualStyleBackColor = true;
			this.btnIncluir.Click += new System.EventHandler(this.BtnIncluirClick);
			// 
			// btnAnterior
			// 
			this.btnAnterior.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnAnterior.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnAnterior.Image = ((System.Drawing.Image)(resources.GetObject("btnAnterior.Image")));
			this.btnAnterior.Location = new System.Drawing.Point(39, 2);
			this.btnAnterior.Name = "btnAnterior";
			this.btnAnterior.Size = new System.Drawing.Size(35, 35);
			this.btnAnterior.TabIndex = 0;
			this.btnAnterior.UseVisualStyleBackColor = true;
			this.btnAnterior.Click += new System.EventHandler(this.BtnAnteriorClick);
			// 
			// btnProximo
			// 
			this.btnProximo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnProximo.Image = ((System.Drawing.Image)(resources.GetObject("btnProximo.Image")));
			this.btnProximo.Location = new System.Drawing.Point(74, 2);
			this.btnProximo.Name = "btnProximo";
			this.btnProximo.Size = new System.Drawing.Size(35, 35);
			this.btnProximo.TabIndex = 1;
			this.btnProximo.UseVisualStyleBackColor = true;
			this.btnProximo.Click += new System.EventHandler(this.BtnProximoClick);
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.label11);
			this.panel2.Controls.Add(this.txtTotalPedido);
			this.panel2.Controls.Add(this.gridItens);
			this.panel2.Controls.Add(this.tabControl);
			this.panel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.panel2.Location = new System.Drawing.Point(4, 49);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(701, 457);
			this.panel2.TabIndex = 1;
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label11.Location = new System.Drawing.Point(392, 428);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(114, 20);
			this.label11.TabIndex = 31;
			this.label11.Text = "Total Pedido:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtTotalPedido
			// 
			this.txtTotalPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtTotalPedido.Location = new System.Drawing.Point(512, 427);
			this.txtTotalPedido.Name = "txtTotalPedido";
			this.txtTotalPedido.ReadOnly = true;
			this.txtTotalPedido.Size = new System.Drawing.Size(120, 20);
			this.txtTotalPedido.TabIndex = 32;
			this.txtTotalPedido.TabStop = false;
			this.txtTotalPedido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// gridItens
			// 
			this.gridItens.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridItens.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
										this.id_ped_venda,
										this.it_codigo,
										this.desc_item,
										this.qtd,
										this.preco,
										this.total,
										this.ipi});
			this.gridItens.Location = new System.Drawing.Point(9, 196);
			this.gridItens.Name = "gridItens";
			this.gridItens.ReadOnly = true;
			this.gridItens.RowHeadersWidth = 20;
			this.gridItens.Size = new System.Drawing.Size(680, 223);
			this.gridItens.TabIndex = 31;
			this.gridItens.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.GridItensCellBeginEdit);
			this.gridItens.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridItensCellEndEdit);
			this.gridItens.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridItensCellEnter);
			this.gridItens.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.GridItensCellMouseDoubleClick);
			this.gridItens.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridItensCellMouseLeave);
			this.gridItens.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.GridItensCellMouseMove);
			this.gridItens.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GridItensCellValidating);
			this.gridItens.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.GridItensDefaultValuesNeeded);
			this.gridItens.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.gridItens_UserDeletedRow);
			this.gridItens.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.GridItensUserDeletingRow);
			// 
			// id_ped_venda
			// 
			this.id_ped_venda.HeaderText = "id";
			this.id_ped_venda.MaxInputLength = 20;
			this.id_ped_venda.Name = "id_ped_venda";
			this.id_ped_venda.ReadOnly = true;
			this.id_ped_venda.Visible = false;
			this.id_ped_venda.Width = 60;
			// 
			// it_codigo
			// 
			this.it_codigo.HeaderText = "Item";
			this.it_codigo.MaxInputLength = 20;
			this.it_codigo.Name = "it_codigo";
			this.it_codigo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// desc_item
			// 
			this.desc_item.HeaderText = "Descrição";
			this.desc_item.MaxInputLength = 100;
			this.desc_item.Name = "desc_item";
			this.desc_item.ReadOnly = true;
			this.desc_item.Width = 240;
			// 
			// qtd
			// 
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle1.Format = "N0";
			dataGridViewCellStyle1.NullValue = "0";
			this.qtd.DefaultCellStyle = dataGridViewCellStyle1;
			this.qtd.HeaderText = "Quantidade";
			this.qtd.MaxInputLength = 20;
			this.qtd.Name = "qtd";
			this.qtd.Width = 80;
			// 
			// preco
			// 
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle2.Format = "C2";
			dataGridViewCellStyle2.NullValue = "0";
			this.preco.DefaultCellStyle = dataGridViewCellStyle2;
			this.preco.HeaderText = "Preço";
			this.preco.MaxInputLength = 20;
			this.preco.Name = "preco";
			this.preco.ReadOnly = true;
			this.preco.Width = 80;
			// 
			// total
			// 
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle3.Format = "C2";
			dataGridViewCellStyle3.NullValue = "0";
			this.total.DefaultCellStyle = dataGridViewCellStyle3;
			this.total.HeaderText = "Total";
			this.total.MaxInputLength = 25;
			this.total.Name = "total";
			this.total.ReadOnly = true;
			// 
			// ipi
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.ipi.DefaultCellStyle = dataGridViewCellStyle4;
			this.ipi.HeaderText = "% IPI";
			this.ipi.MaxInputLength = 10;
			this.ipi.Name = "ipi";
			this.ipi.ReadOnly = true;
			this.ipi.Width = 45;
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPedido);
			this.tabControl.Controls.Add(this.tabObs);
			this.tabControl.Location = new System.Drawing.Point(9, 6);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(684, 185);
			this.tabControl.TabIndex = 14;
			// 
			// tabPedido
			// 
			this.tabPedido.BackColor = System.Drawing.SystemColors.Control;
			this.tabPedido.Controls.Add(this.txtSuframa);
			this.tabPedido.Controls.Add(this.label13);
			this.tabPedido.Controls.Add(this.txtSitPed);
			this.tabPedido.Controls.Add(this.label12);
			this.tabPedido.Controls.Add(this.txtNumPedido);
			this.tabPedido.Controls.Add(this.label10);
			this.tabPedido.Controls.Add(this.txtDesconto);
			this.tabPedido.Controls.Add(this.label9);
			this.tabPedido.Controls.Add(this.btnBuscaTabelaPreco);
			this.tabPedido.Controls.Add(this.btnBuscaCliente);
			this.tabPedido.Controls.Add(this.txtDataEnvio);
			this.tabPedido.Controls.Add(this.label8);
			this.tabPedido.Controls.Add(this.txtDescCondPagto);
			this.tabPedido.Controls.Add(this.txtNrTabPre);
			this.tabPedido.Controls.Add(this.label7);
			this.tabPedido.Controls.Add(this.txtCodCondPagto);
			this.tabPedido.Controls.Add(this.label6);
			this.tabPedido.Controls.Add(this.txtSituacao);
			this.tabPedido.Controls.Add(this.label5);
			this.tabPedido.Controls.Add(this.label4);
			this.tabPedido.Controls.Add(this.txtData);
			this.tabPedido.Controls.Add(this.txtNomeCliente);
			this.tabPedido.Controls.Add(this.label3);
			this.tabPedido.Controls.Add(this.txtCodCliente);
			this.tabPedido.Controls.Add(this.label2);
			this.tabPedido.Controls.Add(this.txtNrPedRep);
			this.tabPedido.Controls.Add(this.label1);
			this.tabPedido.Controls.Add(this.txtNrPedInt);
			this.tabPedido.Location = new System.Drawing.Point(4, 22);
			this.tabPedido.Name = "tabPedido";
			this.tabPedido.Padding = new System.Windows.Forms.Padding(3);
			this.tabPedido.Size = new System.Drawing.Size(676, 159);
			this.tabPedido.TabIndex = 0;
			this.tabPedido.Text = "Pedido";
			// 
			// txtSuframa
			// 
			this.txtSuframa.Location = new System.Drawing.Point(136, 57);
			this.txtSuframa.MaxLength = 12;
			this.txtSuframa.Name = "txtSuframa";
			this.txtSuframa.ReadOnly = true;
			this.txtSuframa.Size = new System.Drawing.Size(141, 20);
			this.txtSuframa.TabIndex = 38;
			this.txtSuframa.TabStop = false;
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label13.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label13.Location = new System.Drawing.Point(63, 57);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(71, 20);
			this.label13.TabIndex = 37;
			this.label13.Text = "Suframa:";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtSitPed
			// 
			this.txtSitPed.Location = new System.Drawing.Point(526, 7);
			this.txtSitPed.MaxLength = 12;
			this.txtSitPed.Name = "txtSitPed";
			this.txtSitPed.ReadOnly = true;
			this.txtSitPed.Size = new System.Drawing.Size(94, 20);
			this.txtSitPed.TabIndex = 36;
			this.txtSitPed.TabStop = false;
			// 
			// label12
			// 
			this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label12.Location = new System.Drawing.Point(447, 7);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(73, 20);
			this.label12.TabIndex = 35;
			this.label12.Text = "Situação:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtNumPedido
			// 
			this.txtNumPedido.Location = new System.Drawing.Point(350, 6);
			this.txtNumPedido.MaxLength = 12;
			this.txtNumPedido.Name = "txtNumPedido";
			this.txtNumPedido.ReadOnly = true;
			this.txtNumPedido.Size = new System.Drawing.Size(88, 20);
			this.txtNumPedido.TabIndex = 34;
			this.txtNumPedido.TabStop = false;
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label10.Location = new System.Drawing.Point(254, 6);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(93, 20);
			this.label10.TabIndex = 33;
			this.label10.Text = "Pedido EMS:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtDesconto
			// 
			this.txtDesconto.Location = new System.Drawing.Point(544, 83);
			this.txtDesconto.MaxLength = 12;
			this.txtDesconto.Name = "txtDesconto";
			this.txtDesconto.ReadOnly = true;
			this.txtDesconto.Size = new System.Drawing.Size(76, 20);
			this.txtDesconto.TabIndex = 24;
			this.txtDesconto.Leave += new System.EventHandler(this.txtDesconto_Leave);
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label9.Location = new System.Drawing.Point(474, 83);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(72, 20);
			this.label9.TabIndex = 23;
			this.label9.Text = "Desconto:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnBuscaTabelaPreco
			// 
			this.btnBuscaTabelaPreco.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaTabelaPreco.Image")));
			this.btnBuscaTabelaPreco.Location = new System.Drawing.Point(448, 81);
			this.btnBuscaTabelaPreco.Name = "btnBuscaTabelaPreco";
			this.btnBuscaTabelaPreco.Size = new System.Drawing.Size(22, 24);
			this.btnBuscaTabelaPreco.TabIndex = 22;
			this.btnBuscaTabelaPreco.TabStop = false;
			this.btnBuscaTabelaPreco.UseVisualStyleBackColor = true;
			this.btnBuscaTabelaPreco.Click += new System.EventHandler(this.BtnBuscaTabelaPrecoClick);
			// 
			// btnBuscaCliente
			// 
			this.btnBuscaCliente.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaCliente.Image")));
			this.btnBuscaCliente.Location = new System.Drawing.Point(239, 29);
			this.btnBuscaCliente.Name = "btnBuscaCliente";
			this.btnBuscaCliente.Size = new System.Drawing.Size(22, 24);
			this.btnBuscaCliente.TabIndex = 16;
			this.btnBuscaCliente.TabStop = false;
			this.btnBuscaCliente.UseVisualStyleBackColor = true;
			this.btnBuscaCliente.Click += new System.EventHandler(this.BtnBuscaClienteClick);
			// 
			// txtDataEnvio
			// 
			this.txtDataEnvio.Location = new System.Drawing.Point(535, 133);
			this.txtDataEnvio.MaxLength = 12;
			this.txtDataEnvio.Name = "txtDataEnvio";
			this.txtDataEnvio.ReadOnly = true;
			this.txtDataEnvio.Size = new System.Drawing.Size(85, 20);
			this.txtDataEnvio.TabIndex = 30;
			this.txtDataEnvio.TabStop = false;
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label8.Location = new System.Drawing.Point(447, 133);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(82, 20);
			this.label8.TabIndex = 29;
			this.label8.Text = "Data Envio:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtDescCondPagto
			// 
			this.txtDescCondPagto.Location = new System.Drawing.Point(177, 108);
			this.txtDescCondPagto.MaxLength = 12;
			this.txtDescCondPagto.Name = "txtDescCondPagto";
			this.txtDescCondPagto.ReadOnly = true;
			this.txtDescCondPagto.Size = new System.Drawing.Size(443, 20);
			this.txtDescCondPagto.TabIndex = 13;
			this.txtDescCondPagto.TabStop = false;
			// 
			// txtNrTabPre
			// 
			this.txtNrTabPre.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtNrTabPre.Location = new System.Drawing.Point(339, 83);
			this.txtNrTabPre.MaxLength = 12;
			this.txtNrTabPre.Name = "txtNrTabPre";
			this.txtNrTabPre.ReadOnly = true;
			this.txtNrTabPre.Size = new System.Drawing.Size(107, 20);
			this.txtNrTabPre.TabIndex = 21;
			this.txtNrTabPre.Leave += new System.EventHandler(this.txtNrTabPre_Leave);
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label7.Location = new System.Drawing.Point(242, 83);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(94, 20);
			this.label7.TabIndex = 20;
			this.label7.Text = "Tab. Preço:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtCodCondPagto
			// 
			this.txtCodCondPagto.Location = new System.Drawing.Point(136, 108);
			this.txtCodCondPagto.MaxLength = 12;
			this.txtCodCondPagto.Name = "txtCodCondPagto";
			this.txtCodCondPagto.ReadOnly = true;
			this.txtCodCondPagto.Size = new System.Drawing.Size(37, 20);
			this.txtCodCondPagto.TabIndex = 12;
			this.txtCodCondPagto.TabStop = false;
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label6.Location = new System.Drawing.Point(40, 108);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(93, 20);
			this.label6.TabIndex = 11;
			this.label6.Text = "Cond. Pagto:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtSituacao
			// 
			this.txtSituacao.Location = new System.Drawing.Point(338, 133);
			this.txtSituacao.MaxLength = 12;
			this.txtSituacao.Name = "txtSituacao";
			this.txtSituacao.ReadOnly = true;
			this.txtSituacao.Size = new System.Drawing.Size(100, 20);
			this.txtSituacao.TabIndex = 28;
			this.txtSituacao.TabStop = false;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label5.Location = new System.Drawing.Point(242, 133);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(94, 20);
			this.label5.TabIndex = 27;
			this.label5.Text = "Situação:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label4.Location = new System.Drawing.Point(11, 133);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(123, 20);
			this.label4.TabIndex = 25;
			this.label4.Text = "Data:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtData
			// 
			this.txtData.Location = new System.Drawing.Point(136, 133);
			this.txtData.MaxLength = 12;
			this.txtData.Name = "txtData";
			this.txtData.ReadOnly = true;
			this.txtData.Size = new System.Drawing.Size(100, 20);
			this.txtData.TabIndex = 26;
			this.txtData.TabStop = false;
			// 
			// txtNomeCliente
			// 
			this.txtNomeCliente.Location = new System.Drawing.Point(264, 30);
			this.txtNomeCliente.MaxLength = 12;
			this.txtNomeCliente.Name = "txtNomeCliente";
			this.txtNomeCliente.ReadOnly = true;
			this.txtNomeCliente.Size = new System.Drawing.Size(356, 20);
			this.txtNomeCliente.TabIndex = 17;
			this.txtNomeCliente.TabStop = false;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label3.Location = new System.Drawing.Point(11, 30);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(123, 20);
			this.label3.TabIndex = 14;
			this.label3.Text = "Cliente:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtCodCliente
			// 
			this.txtCodCliente.Location = new System.Drawing.Point(136, 31);
			this.txtCodCliente.MaxLength = 12;
			this.txtCodCliente.Name = "txtCodCliente";
			this.txtCodCliente.ReadOnly = true;
			this.txtCodCliente.Size = new System.Drawing.Size(100, 20);
			this.txtCodCliente.TabIndex = 15;
			this.txtCodCliente.DoubleClick += new System.EventHandler(this.TxtCodClienteDoubleClick);
			this.txtCodCliente.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtCodClienteKeyPress);
			this.txtCodCliente.Leave += new System.EventHandler(this.TxtCodClienteLeave);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(11, 83);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(123, 20);
			this.label2.TabIndex = 18;
			this.label2.Text = "Nr Pedido Rep:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtNrPedRep
			// 
			this.txtNrPedRep.Location = new System.Drawing.Point(136, 83);
			this.txtNrPedRep.MaxLength = 12;
			this.txtNrPedRep.Name = "txtNrPedRep";
			this.txtNrPedRep.ReadOnly = true;
			this.txtNrPedRep.Size = new System.Drawing.Size(100, 20);
			this.txtNrPedRep.TabIndex = 19;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(11, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(123, 20);
			this.label1.TabIndex = 9;
			this.label1.Text = "Nr Pedido Interno:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtNrPedInt
			// 
			this.txtNrPedInt.Location = new System.Drawing.Point(136, 6);
			this.txtNrPedInt.MaxLength = 12;
			this.txtNrPedInt.Name = "txtNrPedInt";
			this.txtNrPedInt.ReadOnly = true;
			this.txtNrPedInt.Size = new System.Drawing.Size(100, 20);
			this.txtNrPedInt.TabIndex = 10;
			this.txtNrPedInt.TabStop = false;
			// 
			// tabObs
			// 
			this.tabObs.BackColor = System.Drawing.SystemColors.Control;
			this.tabObs.Controls.Add(this.txtObs);
			this.tabObs.Location = new System.Drawing.Point(4, 22);
			this.tabObs.Name = "tabObs";
			this.tabObs.Padding = new System.Windows.Forms.Padding(3);
			this.tabObs.Size = new System.Drawing.Size(676, 159);
			this.tabObs.TabIndex = 1;
			this.tabObs.Text = "Observação";
			// 
			// txtObs
			// 
			this.txtObs.Location = new System.Drawing.Point(6, 6);
			this.txtObs.MaxLength = 1000;
			this.txtObs.Multiline = true;
			this.txtObs.Name = "txtObs";
			this.txtObs.ReadOnly = true;
			this.txtObs.Size = new System.Drawing.Size(623, 101);
			this.txtObs.TabIndex = 32;
			// 
			// btnPrimeiro
			// 
			this.btnPrimeiro.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnPrimeiro.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnPrimeiro.Image = ((System.Drawing.Image)(resources.GetObject("btnPrimeiro.Image")));
			this.btnPrimeiro.Location = new System.Drawing.Point(4, 2);
			this.btnPrimeiro.Name = "btnPrimeiro";
			this.btnPrimeiro.Size = new System.Drawing.Size(35, 35);
			this.btnPrimeiro.TabIndex = 11;
			this.btnPrimeiro.UseVisualStyleBackColor = true;
			this.btnPrimeiro.Click += new System.EventHandler(this.btnPrimeiro_Click);
			// 
			// btnUltimo
			// 
			this.btnUltimo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnUltimo.Image = ((System.Drawing.Image)(resources.GetObject("btnUltimo.Image")));
			this.btnUltimo.Location = new System.Drawing.Point(109, 2);
			this.btnUltimo.Name = "btnUltimo";
			this.btnUltimo.Size = new System.Drawing.Size(35, 35);
			this.btnUltimo.TabIndex = 12;
			this.btnUltimo.UseVisualStyleBackColor = true;
			this.btnUltimo.Click += new System.EventHandler(this.btnUltimo_Click);
			// 
			// frmPedidos
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(710, 510);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.KeyPreview = true;
			this.Name = "frmPedidos";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmPedidos";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmPedidosFormClosing);
			this.Load += new System.EventHandler(this.FrmPedidosLoad);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmPedidosKeyDown);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridItens)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.tabPedido.ResumeLayout(false);
			this.tabPedido.PerformLayout();
			this.tabObs.ResumeLayout(false);
			this.tabObs.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
