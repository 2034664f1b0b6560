/*
 * Uploads, downloads and deletes files in a SharePoint site through the client object model. Each
 * call opens its own ClientContext from configuration and disposes it on return, so calls share no
 * state.
 */
using System;
using System.Configuration;
using System.IO;
using ISOMSightRepositories.Sharepoint;
using Microsoft.SharePoint.Client;

namespace SOMSightRepositories.Utils
{
    /// <summary>
    /// SharePointProvider: files of the document library of the site named by the appSetting SharePointSiteUrl
    /// </summary>
    public class SharePointProvider : ISharePointProvider
    {
        private static ClientContext Open() => new ClientContext(ConfigurationManager.AppSettings["SharePointSiteUrl"]);

        public void UploadFile(string pFolderUrl, string pFileName, Stream pContent)
        {
            using (var _context = Open())
            {
                // Overwrite = true replaces any file of the same name. pContent is read only when
                // ExecuteQuery runs, so the stream must stay open until this method returns.
                _context.Web.GetFolderByServerRelativeUrl(pFolderUrl).Files.Add(new FileCreationInformation { Url = pFileName, ContentStream = pContent, Overwrite = true });
                _context.ExecuteQuery();
            }
        }

        public byte[] DownloadFile(string pFileUrl)
        {
            using (var _context = Open())
            using (var _bytes = new MemoryStream())
            {
                // OpenBinaryDirect fetches the file without ExecuteQuery; copying it into a
                // MemoryStream returns the whole file as one array.
                Microsoft.SharePoint.Client.File.OpenBinaryDirect(_context, pFileUrl).Stream.CopyTo(_bytes);
                return _bytes.ToArray();
            }
        }

        public void DeleteFile(string pFileUrl)
        {
            using (var _context = Open())
            {
                _context.Web.GetFileByServerRelativeUrl(pFileUrl).DeleteObject();
                _context.ExecuteQuery();
            }
        }
    }
}
