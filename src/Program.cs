/*
 * Entry point: runs the message loop in a single-threaded apartment with DefaultWindow as the main
 * form.
 */
using System;
using System.Windows.Forms;

namespace NumberPlaceMakerForm
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new DefaultWindow());
        }
    }
}
