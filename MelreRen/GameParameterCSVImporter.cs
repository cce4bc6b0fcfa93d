/*
 * Reads and writes the parameter sheet, a CSV file in the persistent parameter-sheets folder.
 * Export writes each cached parameter's default and description with every cell quoted. TryImport
 * reads the file back row by row through SplitRow, converts each value to its default's type and
 * stores it as an override in GameParametersManager. Both methods work from
 * GameParametersManager.m_cachedParameters, keyed by parameter name.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// The parameter sheet as CSV: a header, then "Name,Value,Description" per parameter, named by
    /// GameParameterSettings.SheetId. Colours are written "r;g;b;a".
    /// </summary>
    internal static class GameParameterCSVImporter
    {
        /// <summary>
        /// The file name comes from the settings asset's SheetId; for example, SheetId "Main" gives
        /// ParameterSheets/Main.csv under the persistent data path.
        /// </summary>
        private static string SheetPath => Path.Combine(AssetDatabase.AssetDatabasePathParameterSheets, GameParameterSettings.Instance.SheetId + ".csv");

        /// <summary>
        /// Applies the sheet: each description, and each value as an override, or no override when
        /// it equals the default. False when the sheet is missing or a row names no parameter.
        /// </summary>
        internal static bool TryImport()
        {
            if (!File.Exists(SheetPath))
                return false;
            // Skip(1) drops the header. Rows are applied in file order, so when a row names an
            // unknown parameter the import stops, and the rows before it stay applied.
            foreach (var row in File.ReadAllLines(SheetPath).Skip(1).Select(SplitRow))
            {
                if (!GameParametersManager.m_cachedParameters.TryGetValue(row[0], out var parameter))
                    return false;
                var defaultValue = parameter.GetDefaultValue();
                // Non-colour values are converted with the invariant culture, so "0.5" reads as a
                // float whatever the device locale; colours go through ParseColor.
                var value = defaultValue is Color ? ParseColor(row[1]) : System.Convert.ChangeType(row[1], defaultValue.GetType(), CultureInfo.InvariantCulture);
                // Equals compares the boxed values, so a row that holds the default removes any
                // existing override instead of storing a copy of the default.
                if (value.Equals(defaultValue))
                    GameParametersManager.RemoveOverride(row[0]);
                else
                    GameParametersManager.AddOverride(row[0], value);
                parameter.SetDescription(row[2]);
            }
            return true;
        }

        /// <summary>
        /// Writes the defaults and descriptions in the format TryImport reads.
        /// </summary>
        internal static void Export()
        {
            var csv = new StringBuilder("Name,Value,Description\n");
            foreach (var pair in GameParametersManager.m_cachedParameters)
            {
                var value = pair.Value.GetDefaultValue();
                // A colour becomes its four components joined by semicolons; for example, opaque
                // red is written 1;0;0;1.
                var text = value is Color c ? string.Join(";", new[] { c.r, c.g, c.b, c.a }.Select(x => x.ToString(CultureInfo.InvariantCulture))) : System.Convert.ToString(value, CultureInfo.InvariantCulture);
                csv.Append(Quote(pair.Key)).Append(',').Append(Quote(text)).Append(',').Append(Quote(pair.Value.GetDescription() ?? string.Empty)).Append('\n');
            }
            // The folder is created when it is absent, so the first export has somewhere to write.
            Directory.CreateDirectory(AssetDatabase.AssetDatabasePathParameterSheets);
            File.WriteAllText(SheetPath, csv.ToString());
        }

        private static Color ParseColor(string text)
        {
            var c = text.Split(';').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return new Color(c[0], c[1], c[2], c[3]);
        }

        private static string Quote(string text) => "\"" + text.Replace("\"", "\"\"") + "\"";

        private static string[] SplitRow(string line)
        {
            var cells = new List<string>();
            var cell = new StringBuilder();
            var quoted = false;
            for (var i = 0; i < line.Length; i++)
            {
                // Inside quotes, a doubled quote is an escaped quote: the index skips the second
                // quote and appends it, so "a""b" reads as a"b.
                if (line[i] == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
                    cell.Append(line[++i]);
                else if (line[i] == '"')
                    quoted = !quoted;
                else if (line[i] == ',' && !quoted)
                {
                    cells.Add(cell.ToString());
                    cell.Clear();
                }
                else
                    cell.Append(line[i]);
            }
            cells.Add(cell.ToString());
            return cells.ToArray();
        }
    }
}
