/*
 * Holds every user-facing text for an account screen: trust and privacy notes, the name editor,
 * the list of computers on a key, taking back a computer shared through a family purchase, and
 * making a PC one's own by confirming an emailed code. Every member is a required init-only
 * property, so each instance must set all of them when it is created, and none can be reassigned
 * afterwards. Most members are fixed strings, while a few are functions that build a sentence from
 * a count, a name, a date or an email address.
 */
using System;

namespace MeldaFen;

public sealed partial class AccountText
{
    public required string Trust { get; init; }          // "Trust"
    public required string TrustDetail { get; init; }
    public required string StaysOnYourPc { get; init; }
    public required string StaysOnYourPcDetail { get; init; }
    public required string WhatWeGet { get; init; }
    public required string WhatWeGetDetail { get; init; }
    public required string TrustWeatherDetail { get; init; }
    public required string YourKey { get; init; }
    public required string YourKeyDetail { get; init; }
    public required string FriendsTrust { get; init; }
    public required string FriendsTrustDetail { get; init; }
    public required string MessagesTrust { get; init; }
    public required string MessagesTrustDetail { get; init; }
    public required string ReadPrivacy { get; init; }
    public required string MarketingEmails { get; init; }
    public required string MarketingEmailsDetail { get; init; }
    public required string YourName { get; init; }
    public required string NameDetail { get; init; }
    public required string NamePlaceholder { get; init; }
    public required string Save { get; init; }
    /// <summary>
    /// Pairs with Save as the label shown while a save is under way.
    /// </summary>
    public required string Saving { get; init; }
    public required string Cancel { get; init; }
    public required string Rename { get; init; }
    public required string ComputersTitle { get; init; }
    /// <summary>
    /// The type fixes only two int arguments; which one is the count in use and which is the limit
    /// depends on the function assigned and on its callers.
    /// </summary>
    public required Func<int, int, string> ComputersUsed { get; init; }   // "1 of 3 in use"
    public required string ComputersDetail { get; init; }
    public required string ThisPc { get; init; }
    public required string RemoveComputer { get; init; }
    public required string ComputersOffline { get; init; }
    public required string FamilyTitle { get; init; }
    public required string FamilyDetail { get; init; }
    public required string TakeBack { get; init; }
    public required Func<string, string> TakeBackConfirm { get; init; } // "Take Laptop back?"
    public required string TakeBackDetail { get; init; }
    public required Func<string, string> TakeBackDone { get; init; }    // "Laptop is back on your key."
    public required string FamilyKey { get; init; }
    public required string OpenAtLoginBlocked { get; init; }
    /// <summary>
    /// Receives a date that is already formatted, so date formatting stays with the caller rather
    /// than with this text.
    /// </summary>
    public required Func<string, string> Added { get; init; }          // "Added 6 Jul 2026", takes the formatted date
    public required Func<string, string> RemoveTitle { get; init; }    // "Remove Laptop?"
    public required string RemoveLine { get; init; }
    public required string RemoveConfirm { get; init; }
    public required string RemovingNow { get; init; }
    // "Make this PC yours" card, for a PC on a family or shared purchase.
    public required string OwnTitle { get; init; }
    public required string OwnLine { get; init; }
    public required string OwnHow { get; init; }
    public required string OwnEmail { get; init; }
    public required string OwnSend { get; init; }
    /// <summary>
    /// OwnSending and OwnConfirming follow the same pattern as Saving, giving the in-progress
    /// wording for OwnSend and OwnConfirm.
    /// </summary>
    public required string OwnSending { get; init; }
    public required Func<string, string> OwnSent { get; init; }    // "We sent a code to ...", takes the email
    public required string OwnCheckSpam { get; init; }
    public required string OwnCode { get; init; }
    public required string OwnConfirm { get; init; }
    public required string OwnConfirming { get; init; }
    public required string OwnOther { get; init; }
    public required string OwnAgain { get; init; }
    public required string OwnDone { get; init; }
}
