/*
 * Contract for a titled view that shows a MatchResult and trades text selections with the source
 * text in both directions, the outgoing direction through a registered callback.
 */
using System;
using RegexStudio.Models;
using RegexStudio.ViewModels;

namespace RegexStudio.Controls
{
    public interface IMatchView
    {
        string Title { get; }

        void SetResult(MatchResult result);

        void OnSourceSelectionChanged(TextPart part);

        void RegisterSourceSelectionNotifier(Action<TextPart> notifySelectionChanged);
    }
}
