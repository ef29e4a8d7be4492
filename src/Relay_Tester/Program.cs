using System;
using System.Linq;
using System.Windows.Forms;

namespace Relay_Tester
{
    internal static class Program
    {
        /// <summary>
        /// "Relay_Tester PORT RELAY_NAME" opens the dual-coil test window, no argument the
        /// calibration window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 2)
                Application.Run(new DualCoreTestWindow(args[0], RelayType.Relays.First(r => r.Name == args[1])));
            else
                Application.Run(new Calibration_Resistance());
        }
    }
}
