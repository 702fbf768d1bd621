using System.Net.NetworkInformation;

namespace TorroZa
{
    /// <summary>
    /// Verifica se o computador tem conexão de rede antes das chamadas ao ERP e ao FTP
    /// </summary>
    public class ConexaoInternet
    {
        public bool IsConnected()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
