using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MeldaFen;

// Send one snowman or one tree to a friend.
// Same three steps as everywhere — who, note, send — but the window
// knows nothing about tokens: the Santa half of the app finds the
// friends, remembers the name, and does the mailing.
sealed class SendModel
{
    // How many finished sends have explained the trip; the first three do.
    const string ExplainedKey = "trainsExplained";
    public enum Step { Name, Note, Who, Cargo, Sending, Done, Failed }
    public Step Now { get; private set; } = Step.Who;

    // First time around: who you are, and then the note
    public  string Name      { get; set; } = "";
    public  string NameError  { get; private set; }
    public  bool SavingName  { get; private set; }

    public string Note        { get; set; } = "";
    public string Problem     { get; private set; }
    public Friend? Friend     { get; private set; }
    public IReadOnlyList<Friend> Friends { get; }

    // Asked for a friend up front, the picker is skipped once the note is written.
    public SendModel( IReadOnlyList<Friend> friends, Friend? asked, bool askName )
    {
        Friends = friends;
        Friend  = asked;
        // Now starts at Who only until here, since the constructor always moves it to Name or
        // Note.
        Now     = askName ? Step.Name : Step.Note;
    }

    // The name is trimmed and cut to 30 characters; the saving is one
    // request and the window waits in it.
    public event Action Changed;
    public async void SubmitName()
    {
        string named = Name.Trim();
        // The trim comes before the cut and the empty check, so a name of spaces alone is refused.
        if( named.Length > MeldaFen.Friends.NameLength ) named = named[..MeldaFen.Friends.NameLength];
        // SavingName blocks a second request while the first still waits. The method is async
        // void, so every failure must be caught inside.
        if( named.Length == 0 || SavingName ) return;
        SavingName  = true;
        NameError   = null;
        Changed?.Invoke();
        // With no SaveName set the name counts as saved. On failure the step stays on Name and
        // shows the message.
        try   { await( SaveName?.Invoke( named ) ?? Task.CompletedTask ); Now = Step.Note; }
        catch( Exception e ) { NameError = e.Message; }
        SavingName  = false;
        Changed?.Invoke();
    }

    // The trees and snowmen there are to send, and the ones sent last.
    public IReadOnlyList<OutboxTree>    Trees    { get; set; }
    public IReadOnlyList<OutboxSnowman> Snowmen  { get; set; }
    public OutboxTree    PickedTree   { get; private set; }
    public OutboxSnowman PickedSnowman { get; private set; }

    // A present asked for up front: once a friend is picked it is sent
    // right away instead of showing the cargo step.
    public readonly record struct Picked( bool Tree, int Id )
    {
        public string Object => Tree ? "tree" : "snowman";
    }
    public Picked? Asked { get; init; }

    /// <summary>
    /// Null rather than empty for a note of only spaces, and cut to NoteLength.
    /// </summary>
    public string  CleanNote    => Note.Trim() is { Length: > 0 } n ? n[..Math.Min( n.Length, MeldaFen.Friends.NoteLength )] : null;

    // With a friend chosen, go on to the present; otherwise to the picker.
    public bool Explains { get; private set; }
    public void Next() { if( Friend is not null ) SendPicked(); else { Now = Step.Who; Changed?.Invoke(); } }

    // A friend picked: on the way the present asked for, else cargo.
    public void Pick( Friend friend ) { Friend = friend; SendPicked(); }

    /// <summary>
    /// Retry does not reuse PickedTree or PickedSnowman. Without an asked present it goes back to
    /// the cargo step.
    /// </summary>
    public void Retry() => SendPicked();

    void SendPicked()
    {
        // An asked present no longer in Trees or Snowmen falls through to the cargo step instead
        // of failing.
        if( Asked is { Tree: true } tree
         && Trees.FirstOrDefault( each => each.Id == tree.Id ) is { } asked ) Ship( asked );
        else if( Asked is { Tree: false } snowman
              && Snowmen.FirstOrDefault( each => each.Id == snowman.Id ) is { } chosen ) Ship( snowman: chosen );
        else { Now = Step.Cargo; Changed?.Invoke(); }
    }

    // Sends the note with the tree, the snowman, or both, to the friend
    // picked, and shows how it went.
    public async void Ship( OutboxTree tree = null, OutboxSnowman snowman = null )
    {
        Friend? friend = Friend;
        if( friend is null ) { Now = Step.Who; Changed?.Invoke(); return; }
        var cargo = new Cargo( CleanNote, tree?.Sent, snowman?.Sent );
        // An empty cargo leaves the step and the picks as they were.
        if( cargo.IsEmpty ) return;
        PickedTree    = tree;
        PickedSnowman = snowman;
        Now           = Step.Sending;
        Changed?.Invoke();

        try
        {
            // Without Send the trip counts as done.
            if( Send is not null ) await Send( friend, cargo );
            // Counted only after a send that did not throw. A missing value reads as 0, so the
            // first three successful sends explain.
            var  explained = ( int )Prefs.Number( ExplainedKey ).GetValueOrDefault();
            Explains = explained < 3;
            if( Explains ) Prefs.Set( ExplainedKey, explained + 1 );
            Now           = Step.Done;
        }
        catch( Exception e ) { Problem = e.Message; Now = Step.Failed; }
        Changed?.Invoke();
    }

    public Func<Friend, Cargo, Task> Send { get; set; }
    public Func<string, Task> SaveName { get; set; }
    public Action Cancel { get; set; }
    public void Refresh() => Changed?.Invoke();
}
