using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SaleStarReminder;

/// <summary>
/// Lines mocking a star spent on a small chest, from MockLines.txt.
/// </summary>
internal static class MockLines {
    private static readonly List<(string Section, string Line)> Lines = new List<(string, string)>();
    private static readonly Random Rng = new Random();

    public static void Load(string directory) {
        Lines.Clear();
        string path = Path.Combine(directory, "MockLines.txt");
        if (!File.Exists(path)) {
            SaleStarReminderPlugin.Log.LogWarning("No mock lines: " + path + " is missing.");
            return;
        }
        string section = null;
        foreach (string raw in File.ReadAllLines(path)) {
            string line = raw.Trim();
            // A [header] opens a section; blanks and # comments are skipped.
            if (line.StartsWith("[")) {
                section = line.Trim('[', ']');
            } else if (line.Length > 0 && !line.StartsWith("#")) {
                Lines.Add((section, line));
            }
        }
    }

    public static string PickSmallChest(bool vulgar) {
        return Pick("small", vulgar);
    }

    public static string PickBetterChest(bool vulgar, string chestName) {
        return Pick("better", vulgar)?.Replace("{chest}", chestName);
    }

    // A random line of the section, or its vulgar part too; null when none.
    private static string Pick(string section, bool vulgar) {
        List<string> pool = Lines.Where(l => l.Section == section || vulgar && l.Section == section + " vulgar")
            .Select(l => l.Line).ToList();
        return pool.Count == 0 ? null : pool[Rng.Next(pool.Count)];
    }
}
