/*
 * Records for outbox entries of sent trees and snowmen, each holding an integer Id, the sent
 * payload and a double X, plus a source-generated JSON context for read-only lists of both.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace MeldaFen;

internal sealed record OutboxTree(
	int Id,
	SentTree Sent,
	double X);

internal sealed record OutboxSnowman(
	int Id,
	SentSnowman Sent,
	double X);

[JsonSerializable(typeof(IReadOnlyList<OutboxTree>))]
[JsonSerializable(typeof(IReadOnlyList<OutboxSnowman>))]
[SuppressMessage("Style", "IDE1006:Naming Styles", Justification="Code generated.")]
partial class OutboxJsonSerializerContext: JsonSerializerContext {}
