/*
 * A WebClient whose FTP requests use active rather than passive mode.
 */
using System;
using System.Net;

namespace TorroZa
{
    class FTPClient : WebClient
    {
        protected override WebRequest GetWebRequest(Uri address)
        {
            // A non-FTP address makes this cast throw.
            FtpWebRequest request = (FtpWebRequest)base.GetWebRequest(address);
            request.UsePassive = false;
            return request;
        }
    
    }
}
