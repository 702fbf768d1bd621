using System;
using System.IO;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TorroZa
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // fonte substituta para o PDF onde não existe a Verdana
            PdfSharp.Fonts.GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // erro num evento de janela: mostra a mensagem e o programa continua, como no .NET
            Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e) { MessageBox.Show(e.Exception.Message); };

            criaBanco();

            frmLogin login = new frmLogin();
            if (login.ShowDialog() == DialogResult.OK)
            {
                Application.Run(new frmPrincipal());
            }
        }

        /// <summary>
        /// Cria as tabelas do banco local (banco.sql) quando o banco ainda não tem tabelas
        /// </summary>
        public static void criaBanco()
        {
            SQLiteConnection conSqllite = conexao.getInstancia().getConexao();
            conSqllite.Open();

            SQLiteCommand cmd = new SQLiteCommand("SELECT count(*) FROM sqlite_master WHERE type = 'table'", conSqllite);
            if ((long)cmd.ExecuteScalar() == 0)
            {
                cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "banco.sql"));
                cmd.ExecuteNonQuery();
            }

            conSqllite.Close();
        }
    }
}
