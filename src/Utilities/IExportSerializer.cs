/*
 * Describes an export format by name, file extension and description, and turns a table of strings
 * into that format's bytes.
 */
using Deerchao.Collections;


namespace RegexStudio.Utilities
{
    public interface IExportSerializer
    {
        string Name { get; }
        string FileExtension { get; }
        string Description { get; }

        byte[] Serialize(Table<string> table);
    }
}
