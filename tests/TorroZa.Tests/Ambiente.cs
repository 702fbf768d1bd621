using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorroZa.Tests
{
    /// <summary>
    /// Cada teste roda numa pasta de trabalho nova, com o banco local criado como na primeira execução
    /// (lupa.cur e logoRel.jpg ao lado), e responde ele mesmo às janelas modais que o programa abre.
    /// </summary>
    public abstract class Ambiente : IDisposable
    {
        /// <summary>
        /// This is read at field initialisation, before the constructor changes the current
        /// directory, so Dispose can restore it.
        /// </summary>
        readonly string sPastaAnterior = Directory.GetCurrentDirectory();
        protected readonly string sPasta;
        /// <summary>textos das mensagens (MessageBox) que apareceram</summary>
        protected readonly List<string> mensagens = new List<string>();
        readonly Queue<Action<Form>> respostas = new Queue<Action<Form>>();
        readonly HashSet<Form> atendidas = new HashSet<Form>();
        readonly Timer timer = new Timer();

        static Ambiente()
        {
            // This runs once per test class, so PdfSharp has a font to fall back on when a report
            // asks for one it can't resolve on the machine.
            PdfSharp.Fonts.GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        protected Ambiente()
        {
            // The GUID gives each test its own folder. Nothing from a previous test, database or
            // files, carries over.
            sPasta = Path.Combine(Path.GetTempPath(), "torroza-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sPasta);
            foreach (string sArq in new[] { "lupa.cur", "logoRel.jpg" })
            {
                // The program looks for these files in the working folder, so they sit next to the
                // new database.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sArq), Path.Combine(sPasta, sArq));
            }
            // The current directory is process-wide, which is why the assembly turns off parallel
            // tests. It must change before Program.criaBanco so the database lands in the test
            // folder.
            Directory.SetCurrentDirectory(sPasta);
            Program.criaBanco();

            // A Forms timer ticks only while messages are pumped: inside a modal dialog's own
            // loop, or through DoEvents in espera and digita. That is what lets it answer dialogs
            // opened synchronously by a click.
            timer.Interval = 50;
            timer.Tick += atendeJanelas;
            timer.Start();
        }

        /// <summary>
        /// o representante 101 (joao, senha 1234) como usuário local e as tabelas baixadas do FTP,
        /// como o menu Atualizar Tabelas faz
        /// </summary>
        protected static void carregaTabelas()
        {
            Informacoes inf = new Informacoes();
            inf.gravaUsuarioLocal("joao", "1234", 101, "joao.silva@meltavo.example");
            Assert.True(inf.atualizaTabelas(new ProgressBar(), new Label()));
            inf.fechar();
        }

        public void Dispose()
        {
            // The timer stops first so that no tick answers a form that is being disposed. A file
            // still held open makes the delete fail quietly and leaves the folder behind.
            timer.Stop();
            foreach (Form f in todas())
            {
                f.Dispose();
            }
            Directory.SetCurrentDirectory(sPastaAnterior);
            try { Directory.Delete(sPasta, true); } catch (IOException) { }
        }

        static List<Form> todas()
        {
            List<Form> lista = new List<Form>();
            foreach (Form f in Application.OpenForms) lista.Add(f);
            return lista;
        }

        /// <summary>
        /// As próximas janelas modais (diálogos e mensagens) são respondidas nesta ordem;
        /// uma janela sem resposta na fila é fechada (Cancel), e o texto de uma mensagem fica em mensagens.
        /// </summary>
        protected void responder(params Action<Form>[] acoes)
        {
            foreach (Action<Form> acao in acoes) respostas.Enqueue(acao);
        }

        void atendeJanelas(object sender, EventArgs e)
        {
            foreach (Form f in todas())
            {
                // A form stays modal and visible until its answer runs, so atendidas keeps later
                // ticks from answering it twice.
                if (!f.Modal || !f.Visible || atendidas.Contains(f)) continue;
                atendidas.Add(f);
                string sTexto = textoMensagem(f);
                if (sTexto != null) mensagens.Add(sTexto);
                // With an empty queue the window is cancelled rather than left open, so an
                // unexpected dialog does not hang the test.
                Action<Form> acao = respostas.Count > 0 ? respostas.Dequeue() : (Action<Form>)(j => j.DialogResult = DialogResult.Cancel);
                // BeginInvoke runs the answer after this tick returns, inside the dialog's message
                // loop. Only one form is handled per tick, because answering can open or close
                // others.
                f.BeginInvoke(acao, f);
                return;
            }
        }

        static string textoMensagem(Form f)
        {
            // Mono's MessageBox form keeps its text in the private msgbox_text field. Other forms
            // lack it and give null, so they add nothing to mensagens.
            FieldInfo campo = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return campo == null ? null : (string)campo.GetValue(f);
        }

        // respostas prontas
        protected static readonly Action<Form> Ok = f => f.DialogResult = DialogResult.OK;
        protected static readonly Action<Form> Sim = f => f.DialogResult = DialogResult.Yes;
        protected static readonly Action<Form> Nao = f => f.DialogResult = DialogResult.No;

        /// <summary>campo (privado ou público) de um objeto, como o usuário o vê na janela</summary>
        protected static T campo<T>(object o, string sNome)
        {
            // A missing field, including a private one declared only in a base class, makes
            // GetField return null and this line throw NullReferenceException.
            return (T)o.GetType().GetField(sNome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>linhas de um select no banco local, colunas separadas por |</summary>
        protected static List<string> consulta(string sSql)
        {
            List<string> linhas = new List<string>();
            SQLiteConnection con = conexao.getInstancia().getConexao();
            con.Open();
            using (SQLiteDataReader dr = new SQLiteCommand(sSql, con).ExecuteReader())
            {
                while (dr.Read())
                {
                    string[] valores = new string[dr.FieldCount];
                    // The invariant culture gives decimals with ".", as in the expected "47.97".
                    for (int i = 0; i < dr.FieldCount; i++) valores[i] = Convert.ToString(dr[i], CultureInfo.InvariantCulture);
                    linhas.Add(string.Join("|", valores));
                }
            }
            con.Close();
            return linhas;
        }

        /// <summary>Entrar na janela de login com o usuário e a senha dados; devolve a janela</summary>
        protected static frmLogin entra(string sUsuario, string sSenha)
        {
            frmLogin frm = new frmLogin();
            frm.Show();
            campo<TextBox>(frm, "txtUsuario").Text = sUsuario;
            campo<TextBox>(frm, "txtSenha").Text = sSenha;
            clica(frm, "btnEntrar");
            return frm;
        }

        /// <summary>o login com o usuário e a senha dados foi aceito</summary>
        protected static bool entrou(string sUsuario, string sSenha)
        {
            using (frmLogin frm = entra(sUsuario, sSenha))
            {
                // The DialogResult is OK only if the login was accepted, and the using disposes
                // the window either way.
                return frm.DialogResult == DialogResult.OK;
            }
        }

        /// <summary>clica no item sItem do menu da janela principal</summary>
        protected static void menu(string sItem)
        {
            // Each call uses a fresh main window, disposed after the click. Dialogs opened by the
            // click have already been answered by the timer when PerformClick returns.
            using (frmPrincipal principal = new frmPrincipal())
            {
                campo<ToolStripMenuItem>(principal, sItem).PerformClick();
            }
        }

        /// <summary>clica no botão sNome da janela</summary>
        protected static void clica(object janela, string sNome)
        {
            campo<Button>(janela, sNome).PerformClick();
        }

        /// <summary>chama um tratador de evento privado da janela, como o evento o chamaria</summary>
        protected static object chama(object o, string sMetodo, params object[] args)
        {
            // A missing method throws NullReferenceException. An exception thrown by the handler
            // comes back wrapped in TargetInvocationException.
            return o.GetType().GetMethod(sMetodo, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>processa a fila de mensagens da janela até a condição ou o tempo esgotar</summary>
        protected static void espera(Func<bool> condicao, int iMilissegundos = 5000)
        {
            // Reaching the time limit returns without failing, so the caller must still assert the
            // condition.
            DateTime limite = DateTime.Now.AddMilliseconds(iMilissegundos);
            while (!condicao() && DateTime.Now < limite)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
