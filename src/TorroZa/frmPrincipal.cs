/*
 * Main window of the program. Most menu handlers create an Informacoes object, call one operation
 * on it and then call fechar. They pass the connection type read from appSettings, and the status
 * label and progress bar where the operation takes them. When the window is first shown, it
 * refreshes the tables only if necessitaAtualizar returns true, then runs the version check. The
 * Pedidos and Trocar Senha items open modal forms that are disposed once they close.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace TorroZa
{
    public class frmPrincipal : Form
    {
        /// <summary>
        /// Read once per form instance from the appSettings key tipoConexao; a missing key gives
        /// null. The value is passed unchanged to enviaPedidos, verificaPedidos, verificaSitPed and
        /// checaVersao.
        /// </summary>
        private string sTipoConexao = ConfigurationManager.AppSettings["tipoConexao"];

        private System.Windows.Forms.MenuStrip menuPrincipal;
        private System.Windows.Forms.ToolStripMenuItem mnuPedidos;
        private System.Windows.Forms.ToolStripMenuItem mnuPedidosVenda;
        private System.Windows.Forms.ToolStripMenuItem mnuEnviarPedidos;
        private System.Windows.Forms.ToolStripMenuItem mnuPedidosEnviados;
        private System.Windows.Forms.ToolStripMenuItem mnuVerificarPedidos;
        private System.Windows.Forms.ToolStripMenuItem mnuImportarExcel;
        private System.Windows.Forms.ToolStripMenuItem mnuModeloImportacao;
        private System.Windows.Forms.ToolStripMenuItem mnuSistema;
        private System.Windows.Forms.ToolStripMenuItem mnuAtualizarTabelas;
        private System.Windows.Forms.ToolStripMenuItem mnuTrocarSenha;
        private System.Windows.Forms.ToolStripMenuItem mnuVerificarVersao;
        private System.Windows.Forms.ToolStripMenuItem mnuLimparBase;
        private System.Windows.Forms.ToolStripMenuItem mnuSair;
        private System.Windows.Forms.Panel pnlStatus;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ProgressBar pbStatus;

        public frmPrincipal()
        {
            InitializeComponent();

            // The version goes into the title. The instance is closed with fechar right away, as
            // in the handlers below.
            Informacoes inf = new Informacoes();
            this.Text = "TorroZa - Versão " + inf.GetVersionString();
            inf.fechar();
        }

        void FrmPrincipalShown(object sender, EventArgs e)
        {
            // atualiza as tabelas uma vez por dia e verifica se existe nova versão
            Informacoes inf = new Informacoes();
            // Shown fires after the window is visible, so the status label and progress bar can
            // show the refresh. The refresh runs before the version check.
            if (inf.necessitaAtualizar())
            {
                atualizaTabelas(inf);
            }
            inf.checaVersao(sTipoConexao, "Inicio");
            inf.fechar();
        }

        private void atualizaTabelas(Informacoes inf)
        {
            // gravaDataAtualiz and the status message run only when atualizaTabelas returns true.
            // On false the label keeps whatever atualizaTabelas left in it. The caller owns inf
            // and closes it.
            if (inf.atualizaTabelas(pbStatus, lblStatus))
            {
                inf.gravaDataAtualiz();
                lblStatus.Text = "Tabelas atualizadas";
            }
        }

        void MnuPedidosVendaClick(object sender, EventArgs e)
        {
            frmPedidos frm = new frmPedidos();
            // ShowDialog does not dispose the form when it closes, so Dispose is called here after
            // the modal loop returns.
            frm.ShowDialog();
            frm.Dispose();
        }

        void MnuAtualizarTabelasClick(object sender, EventArgs e)
        {
            Informacoes inf = new Informacoes();
            atualizaTabelas(inf);
            inf.fechar();
        }

        void MnuEnviarPedidosClick(object sender, EventArgs e)
        {
            Informacoes inf = new Informacoes();
            inf.enviaPedidos(lblStatus, sTipoConexao);
            inf.fechar();
        }

        void MnuPedidosEnviadosClick(object sender, EventArgs e)
        {
            Informacoes inf = new Informacoes();
            inf.pedidoEnviados();
            inf.fechar();
            // This text is set whatever pedidoEnviados did, once it returns without throwing.
            lblStatus.Text = "Pedidos marcados como enviados";
        }

        void MnuVerificarPedidosClick(object sender, EventArgs e)
        {
            Informacoes inf = new Informacoes();
            // verificaSitPed runs only when verificaPedidos returns true; otherwise the status
            // label is left as it was.
            if (inf.verificaPedidos(sTipoConexao))
            {
                inf.verificaSitPed(sTipoConexao);
                lblStatus.Text = "Pedidos verificados";
            }
            inf.fechar();
        }

        void MnuImportarExcelClick(object sender, EventArgs e)
        {
            Informacoes inf = new Informacoes();
            inf.importaPedidosExcel(pbStatus, lblStatus);
            inf.fechar();
        }

        void MnuModeloImportacaoClick(object sender, EventArgs e)
        {
            Informacoes inf = new Informacoes();
            inf.abreModeloImportacao();
            inf.fechar();
        }

        void MnuTrocarSenhaClick(object sender, EventArgs e)
        {
            frmTrocaSenha frm = new frmTrocaSenha();
            frm.ShowDialog();
            frm.Dispose();
        }

        void MnuVerificarVersaoClick(object sender, EventArgs e)
        {
            Informacoes inf = new Informacoes();
            // The second argument marks the check as coming from the menu, in contrast to "Inicio"
            // at start-up.
            inf.checaVersao(sTipoConexao, "Menu");
            inf.fechar();
        }

        void MnuLimparBaseClick(object sender, EventArgs e)
        {
            Informacoes inf = new Informacoes();
            inf.limpaBase();
            inf.fechar();
            // This text is set unconditionally once limpaBase returns.
            lblStatus.Text = "Base limpa";
        }

        void MnuSairClick(object sender, EventArgs e)
        {
            // Closing this form ends the message loop that Application.Run started for it.
            this.Close();
        }

        private void InitializeComponent()
        {
            this.menuPrincipal = new System.Windows.Forms.MenuStrip();
            this.mnuPedidos = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPedidosVenda = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEnviarPedidos = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPedidosEnviados = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVerificarPedidos = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportarExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuModeloImportacao = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSistema = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAtualizarTabelas = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTrocarSenha = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVerificarVersao = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLimparBase = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSair = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pbStatus = new System.Windows.Forms.ProgressBar();
            this.menuPrincipal.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuPrincipal
            // 
            this.menuPrincipal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                        this.mnuPedidos,
                                        this.mnuSistema});
            this.menuPrincipal.Location = new System.Drawing.Point(0, 0);
            this.menuPrincipal.Name = "menuPrincipal";
            this.menuPrincipal.Size = new System.Drawing.Size(600, 24);
            this.menuPrincipal.TabIndex = 0;
            // 
            // mnuPedidos
            // 
            this.mnuPedidos.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                        this.mnuPedidosVenda,
                                        this.mnuEnviarPedidos,
                                        this.mnuPedidosEnviados,
                                        this.mnuVerificarPedidos,
                                        this.mnuImportarExcel,
                                        this.mnuModeloImportacao});
            this.mnuPedidos.Name = "mnuPedidos";
            this.mnuPedidos.Text = "&Pedidos";
            // 
            // mnuPedidosVenda
            // 
            this.mnuPedidosVenda.Name = "mnuPedidosVenda";
            this.mnuPedidosVenda.Text = "Pedidos";
            this.mnuPedidosVenda.Click += new System.EventHandler(this.MnuPedidosVendaClick);
            // 
            // mnuEnviarPedidos
            // 
            this.mnuEnviarPedidos.Name = "mnuEnviarPedidos";
            this.mnuEnviarPedidos.Text = "Enviar Pedidos";
            this.mnuEnviarPedidos.Click += new System.EventHandler(this.MnuEnviarPedidosClick);
            // 
            // mnuPedidosEnviados
            // 
            this.mnuPedidosEnviados.Name = "mnuPedidosEnviados";
            this.mnuPedidosEnviados.Text = "Marcar Pedidos como Enviados";
            this.mnuPedidosEnviados.Click += new System.EventHandler(this.MnuPedidosEnviadosClick);
            // 
            // mnuVerificarPedidos
            // 
            this.mnuVerificarPedidos.Name = "mnuVerificarPedidos";
            this.mnuVerificarPedidos.Text = "Verificar Pedidos";
            this.mnuVerificarPedidos.Click += new System.EventHandler(this.MnuVerificarPedidosClick);
            // 
            // mnuImportarExcel
            // 
            this.mnuImportarExcel.Name = "mnuImportarExcel";
            this.mnuImportarExcel.Text = "Importar Pedidos do Excel";
            this.mnuImportarExcel.Click += new System.EventHandler(this.MnuImportarExcelClick);
            // 
            // mnuModeloImportacao
            // 
            this.mnuModeloImportacao.Name = "mnuModeloImportacao";
            this.mnuModeloImportacao.Text = "Modelo de Importação";
            this.mnuModeloImportacao.Click += new System.EventHandler(this.MnuModeloImportacaoClick);
            // 
            // mnuSistema
            // 
            this.mnuSistema.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                        this.mnuAtualizarTabelas,
                                        this.mnuTrocarSenha,
                                        this.mnuVerificarVersao,
                                        this.mnuLimparBase,
                                        this.mnuSair});
            this.mnuSistema.Name = "mnuSistema";
            this.mnuSistema.Text = "&Sistema";
            // 
            // mnuAtualizarTabelas
            // 
            this.mnuAtualizarTabelas.Name = "mnuAtualizarTabelas";
            this.mnuAtualizarTabelas.Text = "Atualizar Tabelas";
            this.mnuAtualizarTabelas.Click += new System.EventHandler(this.MnuAtualizarTabelasClick);
            // 
            // mnuTrocarSenha
            // 
            this.mnuTrocarSenha.Name = "mnuTrocarSenha";
            this.mnuTrocarSenha.Text = "Trocar Senha";
            this.mnuTrocarSenha.Click += new System.EventHandler(this.MnuTrocarSenhaClick);
            // 
            // mnuVerificarVersao
            // 
            this.mnuVerificarVersao.Name = "mnuVerificarVersao";
            this.mnuVerificarVersao.Text = "Verificar Versão";
            this.mnuVerificarVersao.Click += new System.EventHandler(this.MnuVerificarVersaoClick);
            // 
            // mnuLimparBase
            // 
            this.mnuLimparBase.Name = "mnuLimparBase";
            this.mnuLimparBase.Text = "Limpar Base";
            this.mnuLimparBase.Click += new System.EventHandler(this.MnuLimparBaseClick);
            // 
            // mnuSair
            // 
            this.mnuSair.Name = "mnuSair";
            this.mnuSair.Text = "Sair";
            this.mnuSair.Click += new System.EventHandler(this.MnuSairClick);
            // 
            // pnlStatus
            // 
            this.pnlStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlStatus.Controls.Add(this.lblStatus);
            this.pnlStatus.Controls.Add(this.pbStatus);
            this.pnlStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(600, 26);
            this.pnlStatus.TabIndex = 1;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(4, 5);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(380, 16);
            // 
            // pbStatus
            // 
            this.pbStatus.Location = new System.Drawing.Point(390, 3);
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.Size = new System.Drawing.Size(200, 18);
            // 
            // frmPrincipal
            // 
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.pnlStatus);
            this.Controls.Add(this.menuPrincipal);
            this.MainMenuStrip = this.menuPrincipal;
            this.Name = "frmPrincipal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TorroZa";
            this.Shown += new System.EventHandler(this.FrmPrincipalShown);
            this.menuPrincipal.ResumeLayout(false);
            this.menuPrincipal.PerformLayout();
            this.pnlStatus.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
