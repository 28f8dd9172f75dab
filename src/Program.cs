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
            // System.Printing calls are made on this STA thread; Main returns right after Start,
            // and the foreground thread keeps the process alive.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
        }

        static   void GOPRINT(string printername,int copies,int DOPLEX,int wideW,string filepach)
        {
            
            if (copies == 0)
            {
                // DONT PRINT, its 0 !
                Environment.Exit(0);
            }
            

          
            LocalPrintServer localPrintServer = new LocalPrintServer();
            PrintQueue printQueue = localPrintServer.GetPrintQueue(printername);
            // Only 1 selects portrait; every other value, including 0, gives landscape.
            if(wideW==1)
            printQueue.UserPrintTicket.PageOrientation = System.Printing.PageOrientation.Portrait;
            else
                printQueue.UserPrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
            // Any DOPLEX value other than 1 or 2 leaves the queue's existing duplex setting
            // unchanged.
            if(DOPLEX==1)
            printQueue.UserPrintTicket.Duplexing = System.Printing.Duplexing.TwoSidedLongEdge;
            if (DOPLEX == 2)
                printQueue.UserPrintTicket.Duplexing = System.Printing.Duplexing.TwoSidedShortEdge;
            

            try
            {
                printQueue.UserPrintTicket.CopyCount = copies;
                
                PrintSystemJobInfo xpsPrintJob = printQueue.AddJob(
                   "mycafe printer",
                   filepach,
                   false);
            }


            catch (PrintJobException ex)
            {
                if (ex.InnerException != null && ex.InnerException.Message == "File contains corrupted data.")
                {
                }
                throw;
            }

            // Polls once a second until the queue reports no jobs at all, including jobs from
            // other users, so the process only finishes when the whole queue has drained.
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
            // Fewer than five arguments exits with code 0, the same as success, so no printing
            // happens and no error is reported.
            if( args.Length < 5)
             {
                Environment.Exit(0);
            }
            String PR = args[0];

            // int.Parse throws on non-numeric text, ending the print thread before any printing.
            int COPIES = int.Parse(args[1]);
            int SIDES = int.Parse(args[2]);

                int WIDE = int.Parse(args[3]);
                String FILEP = args[4];
            GOPRINT(PR,COPIES, SIDES, WIDE,FILEP);
        }


    }

}
