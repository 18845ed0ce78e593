/*
 * Loads and saves a RegexTask, hiding how it is stored behind two calls.
 */
using System.Xml.Serialization;
using RegexStudio.ViewModels;
using RegexStudio.Models;

namespace RegexStudio.Models
{
    public interface IRegexTaskRepository
    {
        RegexTask Load();

        void Save(RegexTask task);
    }
}
