// Stand-in for the SharePoint client (CSOM, Microsoft.SharePoint.Client): a site's document library kept as
// files under the web application's App_Data/sharepoint/<site path>/<server-relative url>. As in CSOM, adding
// and deleting files wait for ExecuteQuery.
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Hosting;

namespace Microsoft.SharePoint.Client
{
    public class ClientContext : IDisposable
    {
        internal readonly string Root;
        internal readonly List<Action> Pending = new List<Action>();

        public ClientContext(string webFullUrl)
        {
            Root = Path.Combine(HostingEnvironment.MapPath("~/App_Data/sharepoint") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "sharepoint"),
                new Uri(webFullUrl).AbsolutePath.Trim('/'));
            Web = new Web(this);
        }

        public Web Web { get; }

        internal string MapPath(string pServerRelativeUrl) => Path.Combine(Root, pServerRelativeUrl.Trim('/'));

        public void ExecuteQuery()
        {
            Pending.ForEach(x => x());
            Pending.Clear();
        }

        public void Dispose() { }
    }

    public class Web
    {
        private readonly ClientContext context;
        internal Web(ClientContext pContext) { context = pContext; }

        public Folder GetFolderByServerRelativeUrl(string serverRelativeUrl) => new Folder(context, serverRelativeUrl);

        public File GetFileByServerRelativeUrl(string serverRelativeUrl) => new File(context, serverRelativeUrl);
    }

    public class Folder
    {
        internal Folder(ClientContext pContext, string pUrl) { Files = new FileCollection(pContext, pUrl); }

        public FileCollection Files { get; }
    }

    public class FileCollection
    {
        private readonly ClientContext context;
        private readonly string folder;
        internal FileCollection(ClientContext pContext, string pFolder) { context = pContext; folder = pFolder; }

        public File Add(FileCreationInformation parameters)
        {
            var _file = new File(context, folder.TrimEnd('/') + "/" + parameters.Url);
            var _bytes = new MemoryStream();
            parameters.ContentStream.CopyTo(_bytes);
            context.Pending.Add(() =>
            {
                var _path = context.MapPath(_file.ServerRelativeUrl);
                // An existing file with Overwrite false fails inside ExecuteQuery with an
                // IOException here, where CSOM reports a ServerException.
                if (System.IO.File.Exists(_path) && !parameters.Overwrite) throw new IOException("A file with the name " + parameters.Url + " already exists.");
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                System.IO.File.WriteAllBytes(_path, _bytes.ToArray());
            });
            return _file;
        }
    }

    public class FileCreationInformation
    {
        public string Url { get; set; }
        public Stream ContentStream { get; set; }
        public bool Overwrite { get; set; }
    }

    public class File
    {
        private readonly ClientContext context;
        internal File(ClientContext pContext, string pUrl) { context = pContext; ServerRelativeUrl = pUrl; }

        /// <summary>
        /// Readable at once here, whereas in CSOM this property must be loaded before it can be
        /// read.
        /// </summary>
        public string ServerRelativeUrl { get; }

        public void DeleteObject()
        {
            context.Pending.Add(() =>
            {
                var _path = context.MapPath(ServerRelativeUrl);
                // A missing file gives a FileNotFoundException here, rather than CSOM's
                // ServerException.
                if (!System.IO.File.Exists(_path)) throw new FileNotFoundException("File Not Found.", ServerRelativeUrl);
                System.IO.File.Delete(_path);
            });
        }

        public static FileInformation OpenBinaryDirect(ClientContext context, string serverRelativeUrl)
        {
            return new FileInformation { Stream = new MemoryStream(System.IO.File.ReadAllBytes(context.MapPath(serverRelativeUrl))) };
        }
    }

    public class FileInformation
    {
        public Stream Stream { get; internal set; }
    }
}
