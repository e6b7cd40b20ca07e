// Stand-in for the maker's Lib.Transfer library: copies a source stream to a local file, reporting progress.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace Lib.Transfer
{
    public class StreamPath
    {
        public StreamPath(Stream stream, long length, int bufferSize = 81920)
        {
            Stream = stream;
            Length = length;
            BufferSize = bufferSize;
        }

        public Stream Stream { get; }

        public long Length { get; }

        public int BufferSize { get; }
    }

    public class LocalDiskPath
    {
        public LocalDiskPath(string fullPath, bool append = false, bool keepOnError = false)
        {
            FullPath = fullPath;
            Append = append;
            KeepOnError = keepOnError;
        }

        public string FullPath { get; }

        public bool Append { get; }

        public bool KeepOnError { get; }
    }

    public class SourcePath
    {
        public SourcePath(StreamPath stream)
        {
            Stream = stream;
        }

        public StreamPath Stream { get; }
    }

    public class TargetPath
    {
        public TargetPath(LocalDiskPath localDisk, bool overwrite = true)
        {
            LocalDisk = localDisk;
            Overwrite = overwrite;
        }

        public LocalDiskPath LocalDisk { get; }

        public bool Overwrite { get; }
    }

    public class TransferPath
    {
        public TransferPath(SourcePath source, TargetPath target)
        {
            Source = source;
            Target = target;
        }

        public SourcePath Source { get; }

        public TargetPath Target { get; }
    }

    public class TransferProgressEventArgs : EventArgs
    {
        public TransferProgressEventArgs(long currSize, long totalSize)
        {
            CurrSize = currSize;
            TotalSize = totalSize;
        }

        public long CurrSize { get; }

        public long TotalSize { get; }

        public double Percent => TotalSize <= 0 ? 0 : CurrSize * 100d / TotalSize;
    }

    public class SimpleTransfer
    {
        private readonly TransferPath _path;
        private readonly ILogger _logger;
        private readonly int _reportIntervalMs;

        public SimpleTransfer(TransferPath path, ILogger logger = null, int reportIntervalMs = 0)
        {
            _path = path;
            _logger = logger;
            _reportIntervalMs = reportIntervalMs;
        }

        public event EventHandler<TransferProgressEventArgs> Progress;

        public async Task TransferAsync(CancellationToken token = default(CancellationToken))
        {
            var src = _path.Source.Stream;
            var tgt = _path.Target.LocalDisk;
            var dir = Path.GetDirectoryName(Path.GetFullPath(tgt.FullPath));
            Directory.CreateDirectory(dir);
            if (!tgt.Append && !_path.Target.Overwrite && File.Exists(tgt.FullPath))
            {
                throw new IOException($"Target file already exists: {tgt.FullPath}");
            }

            var mode = tgt.Append ? FileMode.Append : FileMode.Create;
            var buffer = new byte[src.BufferSize > 0 ? src.BufferSize : 81920];
            long done = 0, reported = -1;
            var lastReport = DateTime.MinValue;
            try
            {
                using (var fs = new FileStream(tgt.FullPath, mode, FileAccess.Write, FileShare.None, buffer.Length, true))
                {
                    int read;
                    while ((read = await src.Stream.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                    {
                        await fs.WriteAsync(buffer, 0, read, token);
                        done += read;
                        if (_reportIntervalMs <= 0 || (DateTime.Now - lastReport).TotalMilliseconds >= _reportIntervalMs)
                        {
                            lastReport = DateTime.Now;
                            reported = done;
                            Progress?.Invoke(this, new TransferProgressEventArgs(done, src.Length));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex, "Transfer to {0} failed", tgt.FullPath);
                if (!tgt.KeepOnError && !tgt.Append)
                {
                    try
                    {
                        File.Delete(tgt.FullPath);
                    }
                    catch (IOException)
                    {
                    }
                }
                throw;
            }

            if (reported != done)
            {
                Progress?.Invoke(this, new TransferProgressEventArgs(done, src.Length > 0 ? src.Length : done));
            }
        }
    }
}
