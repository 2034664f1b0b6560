using System;
using System.IO;

namespace ISOMSightRepositories.Sharepoint
{
    /// <summary>
    /// ISharePointProvider: the document library of the SharePoint site (appSetting SharePointSiteUrl)
    /// </summary>
    public interface ISharePointProvider
    {
        void UploadFile(string pFolderUrl, string pFileName, Stream pContent);

        byte[] DownloadFile(string pFileUrl);

        void DeleteFile(string pFileUrl);
    }
}
