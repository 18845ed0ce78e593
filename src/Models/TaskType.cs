/*
 * Chooses whether a task is a match task or a replace task.
 */
using System;
using System.Xml.Serialization;
using RegexStudio.ViewModels;

namespace RegexStudio.Models
{
    [Serializable]
    public enum TaskType
    {
        Match,
        Replace
    }
}
