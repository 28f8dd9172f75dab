/*
 * Sends a file to a named local printer from the command line, then waits until that printer's
 * queue is empty. Main starts an STA thread that runs Run, which parses five arguments and hands
 * them to GOPRINT. GOPRINT sets orientation, duplex and copy count on the queue's user print
 * ticket, submits the file as one job, then polls the queue every second until no jobs remain.
 */
using System;
using System.Printing;
using System.Windows.Xps.Packaging;
using System.IO;

namespace Printme
{
    class Program
    {


        static void Main(string[] args)
        {
            System.Threading.Thread thread = new System.Threading.Thread(delegate ()
            {
                Program.Run(args);


            });
            // The apartment state can only be set before Start, so this order is required.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
        }

        static   void GOPRINT(string printerName,int copies,int duplex,int orientation,string filePath)
        {
            
            if (copies == 0)
            {
                // DONT PRINT, its 0 !
                Environment.Exit(0);
            }
            

          
            LocalPrintServer localPrintServer = new LocalPrintServer();
            PrintQueue printQueue = localPrintServer.GetPrintQueue(printerName);
            // Any orientation value other than 1, such as 0 or 2, selects landscape.
            if(orientation==1)
            printQueue.UserPrintTicket.PageOrientation = System.Printing.PageOrientation.Portrait;
            else
                printQueue.UserPrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
            // Any duplex value other than 1 or 2 leaves the queue's existing duplex setting
            // unchanged.
            if(duplex==1)
            printQueue.UserPrintTicket.Duplexing = System.Printing.Duplexing.TwoSidedLongEdge;
            if (duplex == 2)
                printQueue.UserPrintTicket.Duplexing = System.Printing.Duplexing.TwoSidedShortEdge;
            

            try
            {
                printQueue.UserPrintTicket.CopyCount = copies;
                
                printQueue.AddJob(
                   "mycafe printer",
                   filePath,
                   false);
            }


            catch (PrintJobException ex)
            {
                if (ex.InnerException != null && ex.InnerException.Message == "File contains corrupted data.")
                {
                }
                throw;
            }

            // The loop watches the whole queue, so jobs from other sources also keep it waiting;
            // it exits only after a check finds no jobs.
            while (true)
            {
                Boolean isEmpty = true;

                PrintJobInfoCollection jobs = printQueue.GetPrintJobInfoCollection();
                foreach (PrintSystemJobInfo job in jobs)
                {
                    isEmpty = false;
                }
                if (isEmpty)
                {
                    break;
                }

                System.Threading.Thread.Sleep(1000);
            }
        }






        static void Run(string[] args)
        {
            // With fewer than five arguments the process exits with code 0, and any extra
            // arguments are ignored.
            if( args.Length < 5)
             {
                Environment.Exit(0);
            }
            String printerName = args[0];

            // For example, the arguments Office 2 1 1 report.xps give two copies, long-edge duplex
            // and portrait.
            int copies = int.Parse(args[1]);
            int duplex = int.Parse(args[2]);

                int orientation = int.Parse(args[3]);
                String filePath = args[4];
            GOPRINT(printerName,copies, duplex, orientation,filePath);
        }


    }

}
