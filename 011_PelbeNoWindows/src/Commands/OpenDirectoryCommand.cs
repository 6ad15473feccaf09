/*
 * Opens a folder in Windows Explorer. The command is enabled only while that folder exists, and
 * this is checked again on each RequerySuggested, so a new Directory value takes effect at the
 * next requery.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;

namespace PelbeNo.Windows.Commands
{
    public class OpenDirectoryCommand : ICommand
    {
        public string Directory { get; set; }

        public OpenDirectoryCommand(string directory)
        {
            Directory = directory;
        }

        public bool CanExecute(object parameter)
        {
            return System.IO.Directory.Exists(Directory);
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            // Quoting the path lets a folder name that contains spaces reach explorer.exe as a
            // single argument.
            Process.Start("explorer.exe", "\"" + Directory + "\"");
        }
    }
}
