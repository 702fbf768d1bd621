using System;
using System.Configuration;

namespace TorroZa
{
    /// <summary>
    /// Monta os endereços do ERP e do FTP conforme o tipo de conexão (appSettings urlWeb[tipo] e urlFtp[tipo])
    /// </summary>
    public class TipoConexao
    {
        Criptografia cripto = new Criptografia();

        public string tipoConexao(string sTipoConexao, string sPrograma)
        {
            return cripto.DecryptString(ConfigurationManager.AppSettings["urlWeb" + sTipoConexao].ToString()) + sPrograma;
        }

        public string urlFtp(string sTipoConexao)
        {
            return cripto.DecryptString(ConfigurationManager.AppSettings["urlFtp" + sTipoConexao].ToString());
        }
    }
}
