/*
 * Runs the Windows Forms message loop with a new NewMainWindow as the main form.
 */
using System;
using System.Windows.Forms;

using MaskFit.Forms;

namespace MaskFit
{
    static class Program
    {
        /// <summary>
        /// That's the program
        /// </summary>
        [MTAThread]
        static void Main()
        {
            Application.Run(new NewMainWindow());
        }
    }
}
