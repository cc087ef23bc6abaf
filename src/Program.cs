/*
 * Writes a text listing of the .o3d files found in the program's own folder. Main shows a menu
 * until key 1, 2 or 3 is pressed, then turns the choice into a search depth and a naming flag for
 * CreateFile. CreateFile scans the executable's base directory, prints each match numbered from 0,
 * and writes meshfile.txt beside it. Errors are caught inside CreateFile, so Main still prints its
 * closing line and waits for a key.
 */
using System;
using System.IO;


namespace CSharp_MeshfileCreator {

    class Program {

        static void Main(string[] args) {

            Console.Clear();

            char input = ' ';

            // Any other key clears the screen and shows the menu again.
            while (input != '1' && input != '2' && input != '3') {

                Console.WriteLine("Options:");
                Console.WriteLine("(1) Get all o3d-files in this directory");
                Console.WriteLine("(2) Get all o3d-files in this directory and all subdirectories");
                Console.WriteLine("(3) Get all o3d-files in this directory and put diretoryname in front");

                input = Console.ReadKey().KeyChar;
                Console.Clear();

            }

            Console.Clear();


            switch (input) {
                
                case '1':
                    CreateFile(usedirectoryname: false, insearchoption: SearchOption.TopDirectoryOnly);
                    break;

                case '2':
                    CreateFile(usedirectoryname: false, insearchoption: SearchOption.AllDirectories);
                    break;

                case '3':
                    // Option 3 searches only the top folder, so each entry gets the base folder's
                    // name as a prefix, e.g. "models\tree.o3d".
                    CreateFile(usedirectoryname: true, insearchoption: SearchOption.TopDirectoryOnly);
                    break;
                   
            }
            
            Console.WriteLine("Thank you for using 'Mehsfile-Creator v1.0' by ExampleAuthor");
            Console.ReadKey();

        }

        private static void CreateFile(bool usedirectoryname, SearchOption insearchoption) {

            try {

                // The base directory is the folder holding the executable, not the current working
                // directory.
                DirectoryInfo MyDirectory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                FileInfo[] MyFiles = MyDirectory.GetFiles("*.o3d", insearchoption);
                int filecount = 0;

                // An existing meshfile.txt is overwritten; AutoFlush pushes each line to disk
                // and the writer is closed when this block ends, also on a failure.
                using StreamWriter sw = new StreamWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "meshfile.txt"));
                sw.AutoFlush = true;

                foreach (FileInfo MyFileInfo in MyFiles) {

                    Console.WriteLine(filecount + ": " + MyFileInfo.Name);
                    // Each entry is a "[mesh]" header, the file name, then a blank line, e.g.
                    // "[mesh]", "tree.o3d", "", and "sub\car.o3d" for a file in a subfolder.
                    sw.WriteLine("[mesh]");
                    if(usedirectoryname)
                        sw.WriteLine(MyDirectory.Name + "\\" + MyFileInfo.Name);
                    else
                        sw.WriteLine(Path.GetRelativePath(MyDirectory.FullName, MyFileInfo.FullName).Replace(Path.DirectorySeparatorChar, '\\'));
                    sw.WriteLine();
                    filecount++;

                }

                Console.WriteLine();
                Console.WriteLine("Done! " + filecount + " in 'meshfile.txt'");

            } catch (Exception ex) {

                // Only the message is shown; with AutoFlush, lines written before the failure stay
                // in meshfile.txt.
                Console.WriteLine("Es ist ein Fehler aufgetreten: " + ex.Message);

            }

        }

    }

}
