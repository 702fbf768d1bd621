using System;
using System.Data.SQLite;
using System.Configuration;

namespace TorroZa
{
    /// <summary>
    /// Classe responsável por fornecer a conexão com o banco de dados
    /// </summary>
    public class conexao
    {

        private static readonly conexao instancia = new conexao();


        /// <summary>
        /// Construtor privado da classe, necessário para o Singleton pattern.
        /// </summary>
        private conexao() { }

        public static conexao getInstancia() { return instancia; }

        public SQLiteConnection getConexao()
        {
            Criptografia cripto = new Criptografia();
            String conexaoCrip = cripto.DecryptString(ConfigurationManager.ConnectionStrings["SqliteConnectionString"].ToString());
            return new SQLiteConnection(conexaoCrip);
        }

    }
}
