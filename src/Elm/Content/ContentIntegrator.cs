/*
 * Background-worker DoWork handler that reports zero progress once and hands its string-array
 * argument back unchanged as the worker's result.
 */
using System.ComponentModel;

namespace Elm.Content
{
    public class ContentIntegrator
    {
        public void DoContentIntegratorWork(object sender, DoWorkEventArgs e)
        {
            string[] results = e.Argument as string[];
            BackgroundWorker worker = sender as BackgroundWorker;

            //call initial progress event
            worker.ReportProgress(0);
            e.Result = results;
        }
        
    }
}
