/*
 * The generator's program: IxdevexVs.dll is the add-in library, so the program's entry point is
 * this exe, which runs the library's own start-up.
 */
using System;

namespace IxdevexStart
{
    static class Start
    {
        [STAThread]
        static void Main(string[] args)
        {
            IxdevexVs.StartUp.Main(args);
        }
    }
}
