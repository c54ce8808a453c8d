/*
 * Immutable records for friends, KeyMac entries, pending friend requests and sent invitations,
 * plus a source-generated System.Text.Json context that reads and writes read-only lists of each.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace MeldaFen;

internal sealed record Friend(
	string Id,
	string Name,
	bool Online);

/// <summary>
/// Carries the same fields as Friend plus the This flag, and has its own JsonSerializable
/// registration below.
/// </summary>
internal sealed record KeyMac(
	string Id,
	string Name,
	bool Online,
	bool This);

internal sealed record FriendRequest(
	int Id,
	string From);

/// <summary>
/// Sent is a plain string, so whatever it holds stays unparsed text after deserialization.
/// </summary>
internal sealed record Invited(
	int Id,
	string Email,
	string Sent);

[JsonSerializable(typeof(IReadOnlyList<Friend>))]
[JsonSerializable(typeof(IReadOnlyList<KeyMac>))]
[JsonSerializable(typeof(IReadOnlyList<FriendRequest>))]
[JsonSerializable(typeof(IReadOnlyList<Invited>))]
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification="Code generated.")]
partial class GuestAndFriendsJsonSerializerContext: JsonSerializerContext {}
