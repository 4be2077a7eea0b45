/*
 * Writes a plain-text log file named after the logger into Unity's data folder; each new logger
 * replaces any earlier file of that name, and each entry is appended as one line.
 */
using System;
using UnityEngine;
using System.IO;

public class Logger
{
    string name;
    public string Name { get { return this.name; } }

    public string FileLocation {
        get {
            return Application.dataPath + "/" + this.name + ".log";
        }
    }

    public Logger(string _name) {
        this.name = _name;

        // Deleting first makes each new logger start from an empty file that holds only the
        // creation header.
        if (File.Exists(this.FileLocation)) File.Delete(this.FileLocation);
        File.WriteAllText(this.FileLocation, "["+ DateTime.Now +"]Log Created\n");

        Debug.Log("Logger initiated at " + FileLocation);
    }

    public void Log(string newData) {
        File.AppendAllText(this.FileLocation, newData + "\n");
    }
}
