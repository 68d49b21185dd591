/*
 * Exception that carries the files found missing; the single-file constructor wraps its file in a
 * one-element array, so both constructors store an array.
 */
using System;
using System.IO;

internal sealed partial class MissingFilesException : Exception
{
    private FileInfo[] files;

    public MissingFilesException(string message, FileInfo file) : base(message)
    {
        FileInfo[] missing = new FileInfo[1];
        missing[0] = file;
        SetFiles(missing);
    }

    public MissingFilesException(string message, FileInfo[] missing) : base(message)
    {
        SetFiles(missing);
    }

    private void SetFiles(FileInfo[] value)
    {
        files = value;
    }
}
