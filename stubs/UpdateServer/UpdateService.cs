// Stand-in update server: answers version checks and streams the newest version of a tag as a zip.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Lib.Update.DataContract;

namespace UpdateServer
{
    public class UpdateService : IUpdateService
    {
        private readonly string _dataFolder;

        public UpdateService(string dataFolder)
        {
            _dataFolder = dataFolder;
        }

        public Task<CheckVersionResult> CheckVersionAsync(Version currVer, string tag)
        {
            var newest = Newest(tag);
            return Task.FromResult(new CheckVersionResult
            {
                NeedUpdate = newest != null && newest.Item1 > currVer,
                NewVersion = newest?.Item1 ?? currVer
            });
        }

        public Task<DownLoadResult> DownLoadAsync(Tag tag)
        {
            var newest = Newest(tag.Value) ?? throw new FileNotFoundException($"No version held for tag {tag.Value}");
            return Task.Run(() =>
            {
                var zipFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
                ZipFile.CreateFromDirectory(newest.Item2, zipFile);
                var stream = new FileStream(zipFile, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete, 81920, FileOptions.DeleteOnClose);
                return new DownLoadResult { StreamLength = stream.Length, Stream = stream };
            });
        }

        // 该标记下版本号最大的目录
        private Tuple<Version, string> Newest(string tag)
        {
            var tagFolder = Path.Combine(_dataFolder, tag ?? "");
            if (string.IsNullOrEmpty(tag) || !Directory.Exists(tagFolder))
            {
                return null;
            }
            return Directory.GetDirectories(tagFolder)
                .Select(d => Version.TryParse(Path.GetFileName(d), out var v) ? Tuple.Create(v, d) : null)
                .Where(t => t != null)
                .OrderByDescending(t => t.Item1)
                .FirstOrDefault();
        }
    }
}
