/*
 * Appends timestamped lines to a per-day text file in a Log folder under the application's base
 * directory. Each Add creates the folder if needed, then opens, appends and closes the file, so no
 * handle stays open between calls.
 */
using System;
using System.IO;

namespace Alpha.Contable.InsertaCAE
{
    public class Log
    {
        //Ruta del log
        static string Path = AppDomain.CurrentDomain.BaseDirectory + "\\Log";

        public static void Add(string sLog)
        {
            CreateDirectory();
            string nameFile = GetNameFile();
            string log = "";

            log += DateTime.Now.ToString() + " - " + sLog + Environment.NewLine;
            /* Abrimos el archivo Log para anexar los datos */
            StreamWriter logBuffer = new StreamWriter(Path + "/" + nameFile, true);
            logBuffer.Write(log);
            logBuffer.Close();
        }

        private static string GetNameFile()
        {
            // Month and day are not zero-padded, so month 3, day 5 yields a name ending _3_5.txt.
            string name = "log_Alpha.Contable.InsertaCAE_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + ".txt";
            return name;
        }

        private static void CreateDirectory()
        {
            /*Crear directorio, si no existe */
            try
            {
                if (!Directory.Exists(Path)) Directory.CreateDirectory(Path);
            }
            catch (DirectoryNotFoundException e)
            {
                // Only DirectoryNotFoundException is rewrapped, keeping just its message; other
                // errors pass through unchanged.
                throw new Exception(e.Message);
            }
        }
    }
}
