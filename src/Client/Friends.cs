namespace MeldaFen;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.Win32;

/// <summary>
/// The friend list, the Macs signed into this account, invites and
/// requests, and the queue of trains that arrived while no scene was open.
///
/// Only alive while the license is active.
/// </summary>
internal sealed class Friends {
	public static Friends? Shared { get; set; }

	public string? Name { get; private set; }
	public IReadOnlyList<Friend> List { get; private set; } = Array.Empty<Friend>();
	public IReadOnlyList<KeyMac> Macs { get; private set; } = Array.Empty<KeyMac>();
	public IReadOnlyList<Invited> Invited { get; private set; } = Array.Empty<Invited>();
	public IReadOnlyList<FriendRequest> Requests { get; private set; } = Array.Empty<FriendRequest>();
	/// <summary>
	/// This holds until the first sync reports the real count.
	/// </summary>
	public int InvitesLeft { get; private set; } = 20;

	/// <summary>Asked when a Mac names an outsider: open a scene and send a
	/// train from my desk to them. Answers NoSnow until a scene is open.</summary>
	public Func<Friend, Summons> Summon { get; set; } =
		_ => Summons.NoSnow;
	/// <summary>The name this Mac shows to friends, kept on this Mac.</summary>
	public string NameHere {
		get => Prefs.String("friendName") ?? "";
		private set => Prefs.Set<string>("friendName", value);
	}
	public DateTime? SyncedAt { get; private set; }
	public bool Syncing { get; private set; }

	public event Action? Synced;
	public event Action? Changed;

	public License License => _license;

	static readonly TimeSpan Every = TimeSpan.FromMinutes(15);
	/// <summary>While a window is open the lists chase what others just did:
	/// every ten seconds for this long after you look.</summary>
	static readonly TimeSpan Quickly = TimeSpan.FromSeconds(10);
	static readonly TimeSpan QuickFor = TimeSpan.FromMinutes(15);

	readonly System.Windows.Threading.DispatcherTimer _timer = new() { Interval = Every };
	readonly System.Windows.Threading.DispatcherTimer _quick = new() { Interval = Quickly };
	readonly License _license;
	readonly List<Delivery> _queue;
	DateTime _quickUntil;
	bool _running;

	public Friends(License license) {
		_license = license;
		_queue = LoadQueue();
		_timer.Tick += (_, _) => Sync();
		_quick.Tick += (_, _) => {
			// The expiry is checked before syncing, so the first tick after the window ends only
			// stops the timer.
			if (DateTime.UtcNow > _quickUntil) { _quick.Stop(); return; }
			Sync();
		};
		license.PropertyChanged += LicenseChanged;
		// The resume sync happens only while running, so an instance without an active license
		// stays quiet.
		SystemEvents.PowerModeChanged += (_, e) => {
			if (e.Mode == PowerModes.Resume && _running)
				System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(() => _ = Sync());
		};
		// Without an active license, nothing runs until LicenseChanged reports Active.
		if (license.Active) Start();
	}

	void LicenseChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) {
		if (e.PropertyName != nameof(License.Active)) return;
		if (_license.Active) Start(); else Stop();
	}

	void Start() {
		// Start may be called again when Active is set twice; without this guard the timer would
		// restart and the sync would repeat.
		if (_running) return;
		_running = true;
		_ = Sync();
		_timer.Start();
	}

	/// <summary>
	/// The account's lists are cleared, but the delivery queue stays in memory and in prefs.
	/// </summary>
	void Stop() {
		_running = false;
		_timer.Stop();
		_quick.Stop();
		List = Array.Empty<Friend>();
		Macs = Array.Empty<KeyMac>();
		Invited = Array.Empty<Invited>();
		Requests = Array.Empty<FriendRequest>();
		Name = null;
		Changed?.Invoke();
	}

	/// <summary>Called by the window as it opens and closes: watching for
	/// trains lands means checking often, then going back to sleep.</summary>
	public void Watch(bool open) {
		// Stopping first means reopening restarts the fifteen-minute window from now, and closing
		// simply ends it.
		_quick.Stop();
		if (!open || !_license.Active) return;
		_ = Sync();
		// For example, opening at 12:00 gives a sync every ten seconds until 12:15, about ninety
		// in all.
		_quickUntil = DateTime.UtcNow + QuickFor;
		_quick.Start();
	}

	/// <summary>Fetch the name, list, Macs, invites, and pending deliveries:
	/// the window asks at open, every fifteen minutes after.</summary>
	public async Task Sync() {
		// Only one sync runs at a time. A timer tick, Watch or a resume that arrives mid-sync
		// returns at once and does not wait for the running one.
		if (!_license.Active || Syncing) return;
		Syncing = true;
		Changed?.Invoke();
		try {
			using var json = await _license.PostJson("api/friends",
				new JsonObject { ["items"] = 2 });
			var root = json.RootElement;
			Name = Delivery.Text(root, "name");
			List = Items(root, "friends",
				j => Delivery.Text(j, "id") is string id
					? new Friend(id, Delivery.Text(j, "name") ?? "", Flag(j, "online"))
					: null);
			Macs = Items(root, "macs",
				j => Delivery.Text(j, "id") is string id
					? new KeyMac(id, Delivery.Text(j, "name") ?? "",
						Flag(j, "online"), Flag(j, "this"))
					: null);
			Invited = Items(root, "invited",
				j => Number(j, "id") is int id
					? new Invited(id, Delivery.Text(j, "email") ?? "", Delivery.Text(j, "sent") ?? "")
					: null);
			Requests = Items(root, "requests",
				j => Number(j, "id") is int id
					? new FriendRequest(id, Delivery.Text(j, "from") ?? "")
					: null);
			// If the server omits the count or sends something that is not an int, the last known
			// count stays.
			InvitesLeft = Number(root, "invitesLeft") ?? InvitesLeft;
			// A delivery that Delivery.Parse rejects is dropped here and never reaches the queue.
			var incoming = Items(root, "deliveries", Delivery.Parse);
			if (incoming.Count > 0) {
				// An app that has died between downloading and delivering
				// still has its copy: never file the same train twice.
				_queue.AddRange(incoming.Where(delivery =>
					_queue.All(queued => queued.Id != delivery.Id)));
				SaveQueue();
				Analytics.Capture("deliveries picked up",
					new() { ["count"] = incoming.Count.ToString() });
			}
			SyncedAt = DateTime.UtcNow;
			Synced?.Invoke();
		} catch {
			// Offline or the server said no: whatever we already had stands,
			// and the clock says how long it has stood.
		}
		// The catch takes every failure, so this line is always reached and Syncing cannot stay
		// stuck at true.
		Syncing = false;
		Changed?.Invoke();
	}

	/// <summary>Everyone a train can go to right now: friends first, then
	/// the other Macs signed into this account.</summary>
	public IReadOnlyList<Friend> Recipients =>
		List.Concat(Macs.Where(mac => !mac.This)
			.Select(mac => new Friend(mac.Id, mac.Name, mac.Online))).ToList();

	/// <summary>Name a Mac. Returns what the server kept.</summary>
	public async Task<string> NameMac(string id, string name, string place) {
		using var json = await _license.PostJson("api/friends/mac",
			new JsonObject { ["id"] = id, ["name"] = name });
		// The name the server returns wins. If it sends none, the name we sent is kept.
		var saved = Delivery.Text(json.RootElement, "name") ?? name;
		Macs = Macs.Select(mac => mac.Id == id ? mac with { Name = saved } : mac).ToList();
		Analytics.Capture("mac named", new() { ["from"] = place });
		Changed?.Invoke();
		return saved;
	}

	/// <summary>Set the name shown to friends: saved on the server, and on
	/// this Mac too.</summary>
	public async Task SetName(string name) {
		using var json = await _license.PostJson("api/friends/name",
			new JsonObject { ["name"] = name });
		var saved = Delivery.Text(json.RootElement, "name") ?? name;
		Name = saved;
		NameHere = saved;
		Analytics.Capture("friend name set");
		Changed?.Invoke();
	}

	/// <summary>Invite by email from this account's pool. Returns whether the
	/// email went out.</summary>
	public async Task<bool> Invite(string email) {
		using var json = await _license.PostJson("api/friends/invite",
			new JsonObject { ["email"] = email });
		var emailed = Flag(json.RootElement, "emailed");
		// This is a local guess floored at 0, so 0 stays 0. The Sync below replaces it with the
		// server's count.
		InvitesLeft = Math.Max(0, InvitesLeft - 1);
		Analytics.Capture("friend invited", new() { ["emailed"] = emailed ? "yes" : "no" });
		await Sync();
		return emailed;
	}

	/// <summary>Answer a request someone sent you. Either way the request is
	/// gone.</summary>
	public async Task Answer(FriendRequest request, bool accept) {
		using var json = await _license.PostJson("api/friends/answer",
			new JsonObject { ["id"] = request.Id, ["accept"] = accept });
		// The request is removed locally before the Sync, so it disappears even if that sync
		// fails.
		Requests = Requests.Where(each => each.Id != request.Id).ToList();
		Analytics.Capture("friend request answered", new() { ["accepted"] = accept ? "yes" : "no" });
		Changed?.Invoke();
		await Sync();
	}

	/// <summary>Take an invite back.</summary>
	public async Task Uninvite(Invited invite) {
		using var json = await _license.PostJson("api/friends/uninvite",
			new JsonObject { ["id"] = invite.Id.ToString() });
		Invited = Invited.Where(each => each.Id != invite.Id).ToList();
		Analytics.Capture("invite taken back");
		Changed?.Invoke();
	}

	/// <summary>Let a friend go.</summary>
	public async Task Remove(Friend friend) {
		using var json = await _license.PostJson("api/friends/remove",
			new JsonObject { ["id"] = friend.Id });
		List = List.Where(each => each.Id != friend.Id).ToList();
		Analytics.Capture("friend removed");
		Changed?.Invoke();
	}

	/// <summary>Send a train to a friend or a Mac, with an optional card.</summary>
	public async Task Send(Cargo cargo, Friend friend, string? card = null) {
		using var json = await _license.PostJson("api/friends/send",
			new JsonObject { ["to"] = friend.Id, ["cargo"] = cargo.ToJson(), ["card"] = card });
		Analytics.Capture("train sent", new() {
			["tree"] = cargo.Tree is null ? "no" : "yes",
			["snowman"] = cargo.Snowman is null ? "no" : "yes",
			["note"] = cargo.Note is null ? "no" : "yes",
			["toMac"] = friend.Id.StartsWith("mac:", StringComparison.Ordinal) ? "yes" : "no",
			["card"] = card ?? "none",
		});
	}

	/// <summary>The oldest train downloaded but not yet opened (survives
	/// quitting).</summary>
	public Delivery? Next => _queue.FirstOrDefault();

	/// <summary>Every train downloaded and not yet opened, oldest first.</summary>
	public IReadOnlyList<Delivery> Queue => _queue;

	/// <summary>A train is done: out of the queue.</summary>
	public void Delivered(Delivery delivery) {
		// Every entry with that Id goes. An unknown delivery changes nothing but is still saved.
		_queue.RemoveAll(queued => queued.Id == delivery.Id);
		SaveQueue();
		Changed?.Invoke();
	}

	/// <summary>
	/// A stored value that is missing or is not an array gives an empty queue. Entries that no
	/// longer parse are dropped.
	/// </summary>
	static List<Delivery> LoadQueue() =>
		Prefs.Get<JsonElement?>(QueueKey) is { ValueKind: JsonValueKind.Array } array
			? array.EnumerateArray().Select(Delivery.Parse).OfType<Delivery>().ToList()
			: new();

	/// <summary>
	/// The whole queue is rewritten on each save.
	/// </summary>
	void SaveQueue() => Prefs.Set(QueueKey,
		new JsonArray(_queue.Select(delivery => (JsonNode?)delivery.ToJson()).ToArray()));

	const string QueueKey = "trainQueue";

	public const int NoteLength = 300;
	public const int NameLength = 30;

	/// <summary>
	/// A missing or non-array property gives an empty list. An element that make maps to null is
	/// skipped.
	/// </summary>
	static List<T> Items<T>(JsonElement root, string name, Func<JsonElement, T?> make)
		where T : class =>
		root.TryGetProperty(name, out var element) && element.ValueKind == JsonValueKind.Array
			? element.EnumerateArray().Select(make).OfType<T>().ToList()
			: new();

	/// <summary>
	/// Only a JSON true counts, so "true" or 1 reads as false.
	/// </summary>
	static bool Flag(JsonElement json, string name) =>
		json.TryGetProperty(name, out var element) && element.ValueKind == JsonValueKind.True;

	/// <summary>
	/// A value that is not an Int32, such as a decimal, text or an out-of-range number, gives null.
	/// </summary>
	static int? Number(JsonElement json, string name) =>
		json.TryGetProperty(name, out var element) && element.TryGetInt32(out var number)
			? number : null;
}
