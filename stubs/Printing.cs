// Stand-in for the Windows print spooler (System.Printing and ReachFramework) under Mono:
// a printer is a folder under $PRINTME_SPOOL (default ./spool), a job a one-line file in it.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows.Xps.Packaging;

namespace System.Printing
{
    public enum PageOrientation { Landscape, Portrait }
    public enum Duplexing { OneSided, TwoSidedShortEdge, TwoSidedLongEdge }

    public class PrintTicket
    {
        public PageOrientation PageOrientation;
        public Duplexing Duplexing = Duplexing.OneSided;
        public int CopyCount = 1;
    }

    public class PrintSystemJobInfo { }

    public class PrintJobInfoCollection : List<PrintSystemJobInfo> { }

    public class PrintJobException : Exception
    {
        public PrintJobException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class LocalPrintServer
    {
        public PrintQueue GetPrintQueue(string name)
        {
            string folder = Path.Combine(Environment.GetEnvironmentVariable("PRINTME_SPOOL") ?? "spool", name);
            if (!Directory.Exists(folder))
                throw new ArgumentException("No printer named " + name);
            return new PrintQueue(folder);
        }
    }

    public class PrintQueue
    {
        readonly string folder;
        public PrintTicket UserPrintTicket = new PrintTicket();

        public PrintQueue(string folder) { this.folder = folder; }

        public PrintSystemJobInfo AddJob(string jobName, string documentPath, bool fastCopy)
        {
            int pages;
            try { pages = XpsDocument.CountPages(documentPath); }
            catch (InvalidDataException e)
            {
                throw new PrintJobException("The job was not added.", new InvalidDataException("File contains corrupted data.", e));
            }
            string line = string.Join(";", jobName, Path.GetFullPath(documentPath), pages,
                UserPrintTicket.CopyCount, UserPrintTicket.Duplexing, UserPrintTicket.PageOrientation);
            File.WriteAllText(Path.Combine(folder, DateTime.UtcNow.Ticks + ".job"), line + "\n");
            return new PrintSystemJobInfo();
        }

        // The printer: prints the oldest waiting job, then tells the jobs still waiting.
        public PrintJobInfoCollection GetPrintJobInfoCollection()
        {
            // Unlike the real PrintQueue, where listing jobs has no side effects, each call here
            // sorts jobs by their tick-stamped file names, appends the oldest to printed.log,
            // deletes it, and returns only the others as empty records.
            string[] jobs = Directory.GetFiles(folder, "*.job");
            Array.Sort(jobs, StringComparer.Ordinal);
            if (jobs.Length > 0)
            {
                File.AppendAllText(Path.Combine(folder, "printed.log"), File.ReadAllText(jobs[0]));
                File.Delete(jobs[0]);
            }
            PrintJobInfoCollection waiting = new PrintJobInfoCollection();
            for (int i = 1; i < jobs.Length; i++) waiting.Add(new PrintSystemJobInfo());
            return waiting;
        }
    }
}

namespace System.Windows.Xps.Packaging
{
    public static class XpsDocument
    {
        public static int CountPages(string path)
        {
            using (ZipArchive package = new ZipArchive(File.OpenRead(path)))
            {
                int pages = 0;
                foreach (ZipArchiveEntry part in package.Entries)
                    if (part.FullName.EndsWith(".fpage")) pages++;
                return pages;
            }
        }
    }
}
