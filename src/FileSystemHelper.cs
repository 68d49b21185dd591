/*
 * Static helpers that parse version strings leniently and that move or delete directory trees,
 * swallowing the failure of any single file or folder.
 */
using System;
using System.IO;

internal sealed class FileSystemHelper
{
    public FileSystemHelper()
    {
    }

    internal static Version ParseVersion(string text)
    {
        Version version = null;
        try
        {
            version = new Version(text);
        }
        catch (Exception)
        {
        }

        if (version == null)
        {
            string[] parts = text.Split('.');
            if (parts.Length != 4)
            {
                int[] numbers = new int[4];
                for (int i = 0; i < parts.Length && i < 4; i++)
                {
                    try
                    {
                        numbers[i] = Convert.ToInt32(parts[i]);
                    }
                    catch
                    {
                    }
                }
                version = new Version(numbers[0], numbers[1], numbers[2], numbers[3]);
            }
            else
            {
                version = new Version(ResourceStrings.LookupString(1186692527));
            }
        }
        return version;
    }

    /// <summary>
    /// When the target does not exist, the whole folder is moved in one step. Otherwise the two are
    /// merged: each subfolder is recursed into, each file is moved, and then the emptied source is
    /// removed if possible. Target paths are built by concatenation with a resource separator, not
    /// Path.Combine.
    /// </summary>
    internal static void MoveDirectory(string source, string target)
    {
        if (!Directory.Exists(target))
        {
            Directory.Move(source, target);
            return;
        }

        DirectoryInfo sourceInfo = new DirectoryInfo(source);
        DirectoryInfo[] subDirectories = sourceInfo.GetDirectories(ResourceStrings.LookupString(1186685092), SearchOption.TopDirectoryOnly);
        foreach (DirectoryInfo subDirectory in subDirectories)
            MoveDirectory(subDirectory.FullName, target + ResourceStrings.LookupString(1186690750) + subDirectory.Name);

        FileInfo[] files = sourceInfo.GetFiles();
        foreach (FileInfo file in files)
        {
            try
            {
                file.MoveTo(target + ResourceStrings.LookupString(1186690750) + file.Name);
            }
            catch (Exception)
            {
                // A file that cannot be moved, for example because the target already has that
                // name, is deleted from the source, so the copy in the target is kept.
                try
                {
                    file.Delete();
                }
                catch
                {
                }
            }
        }

        try
        {
            sourceInfo.Delete();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Deletes only the top-level files and then the folder itself. The non-recursive Delete fails,
    /// quietly, if subfolders or undeletable files remain.
    /// </summary>
    internal static void DeleteDirectoryTree(string path)
    {
        if (!Directory.Exists(path))
            return;

        try
        {
            DirectoryInfo directory = new DirectoryInfo(path);
            FileInfo[] files = directory.GetFiles();
            foreach (FileInfo file in files)
            {
                try
                {
                    File.Delete(file.FullName);
                }
                catch (Exception)
                {
                }
            }
            directory.Delete();
        }
        catch (Exception)
        {
        }
    }
}
