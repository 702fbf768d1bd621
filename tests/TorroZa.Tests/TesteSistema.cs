/*
 * Tests local login, password change from the main menu and base cleanup; the constructor first
 * stores user joao with password 1234 for representative 101. The password tests drive the form
 * opened by mnuTrocarSenha, then check the shown messages and which password still logs in. The
 * cleanup test fills and deletes item rows so the SQLite file has free pages, then expects
 * mnuLimparBase to leave none.
 */
using System.Data.SQLite;
using System.Windows.Forms;
using Xunit;

namespace TorroZa.Tests
{
    /// <summary>Login local, troca de senha e limpeza da base (janela de login e menu da janela principal)</summary>
    public class TesteSistema : Ambiente
    {
        public TesteSistema()
        {
            Informacoes inf = new Informacoes();
            inf.gravaUsuarioLocal("joao", "1234", 101, "joao@exemplo.com.br");
            inf.fechar();
        }

        [Fact]
        public void LoginLocalAceitaSomenteASenhaGravada()
        {
            Assert.False(entrou("joao", "errada"));
            Assert.Equal(new[] { "Usuário ou senha inválidos" }, mensagens);
            Assert.True(entrou("joao", "1234"));
        }

        /// <summary>
        /// Fills both password fields of the form that opens, clicks btnOk and closes the form if
        /// it is still visible; Ok is passed as the handler after it.
        /// </summary>
        void trocaSenha(string sAtual, string sNova)
        {
            responder(f =>
            {
                campo<TextBox>(f, "txtSenhaAtual").Text = sAtual;
                campo<TextBox>(f, "txtSenhaNova").Text = sNova;
                clica(f, "btnOk");
                if (f.Visible) f.Close();
            }, Ok);
            menu("mnuTrocarSenha");
        }

        [Fact]
        public void TrocaSenhaExigeASenhaAtual()
        {
            trocaSenha("errada", "nova");
            Assert.Equal(new[] { "Senha Atual está incorreta" }, mensagens);
            Assert.True(entrou("joao", "1234"));

            trocaSenha("1234", "nova");
            // Index 1, because the message from the failed attempt above is still in the list.
            Assert.Equal("Senha Alterada", mensagens[1]);
            Assert.False(entrou("joao", "1234"));
            Assert.True(entrou("joao", "nova"));
        }

        [Fact]
        public void LimparBaseExecutaVacuum()
        {
            SQLiteConnection con = conexao.getInstancia().getConexao();
            con.Open();
            SQLiteCommand cmd = new SQLiteCommand("insert into item (it_codigo, desc_item) values (@it, @desc)", con);
            // 500 rows with 500-character descriptions, about 250 KB, so deleting them frees
            // pages; the assert after the delete checks this precondition.
            for (int i = 0; i < 500; i++)
            {
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@it", "IT" + i);
                cmd.Parameters.AddWithValue("@desc", new string('x', 500));
                cmd.ExecuteNonQuery();
            }
            new SQLiteCommand("delete from item", con).ExecuteNonQuery();
            SQLiteCommand livres = new SQLiteCommand("PRAGMA freelist_count", con);
            Assert.NotEqual(0L, (long)livres.ExecuteScalar());

            menu("mnuLimparBase");

            Assert.Equal(0L, (long)livres.ExecuteScalar());
            con.Close();
        }
    }
}
