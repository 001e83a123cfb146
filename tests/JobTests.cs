using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using PathologicalGames;
using UnityEngine;
using Xunit;
using Trigger = DelayedAction.ActivationTrigger;

// The scripts share static state (the engine, singletons, PlayerPrefs), so the tests run one at a
// time and each begins a fresh run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	readonly StringWriter log = new StringWriter();

	public JobTests () {
		Engine.Quit();
		PlayerPrefs.DeleteAll();
		Input.mousePosition = Vector3.zero;
		Input.SetMouseButton(0, false);
		Store.PurchasedInTest = SocialManager.RefusedInTest = false;
		// Ads and tracker requests are reported on the console, and the tests read them back from
		// this log.
		Console.SetOut(log);
	}

	// As a scene does: the fields are set before the object wakes.
	static T Make<T> (Action<T> setup = null, Transform parent = null) where T : Component, new() {
		GameObject go = new GameObject(typeof(T).Name);
		// Inactive so that adding the component does not wake it before setup has run.
		go.SetActive(false);
		go.transform.parent = parent;
		T component = go.AddComponent<T>();
		if (setup != null) setup(component);
		go.SetActive(true);
		return component;
	}

	static GameObject Inactive (string name) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// 1. Cursor trail
	static CustomCursor MakeCursor () {
		GameObject sprite = Inactive("Sprite");
		sprite.AddComponent<UISprite>();
		return Make<CustomCursor>(c => { c.SpritePrefab = sprite.transform; c.gameObject.AddComponent<AudioSource>(); }, new GameObject("UI Root").transform);
	}

	[Fact]
	public void CursorBuildsTheTrailAndFollowsTheMouse () {
		CustomCursor cursor = MakeCursor();
		Transform root = cursor.transform.parent;
		Input.mousePosition = new Vector3(612, 484, 0);
		Engine.Frame(0.016f);

		// The cursor itself is segment 0 and 19 more sit beside it under the root, each with a
		// stroke and a fill sprite.
		Assert.Equal(20, root.childCount);
		// Without a UI camera the head sits at the mouse position less (512, 384), at depth -40.
		Assert.Equal(new Vector3(100, 100, -40), cursor.transform.localPosition);
		for (int i = 0; i < 20; i++) {
			// Segments shrink along the trail; at i = 10 the scale is .75, so the stroke is 26
			// wide and the fill 22.
			float scale = Mathf.Lerp(1, .5f, i / 20f);
			UISprite stroke = root.GetChild(i).GetChild(0).GetComponent<UISprite>(), fill = root.GetChild(i).GetChild(1).GetComponent<UISprite>();
			Assert.Equal(new[] { (int)(35 * scale), 900, (int)(30 * scale), 950 }, new[] { stroke.width, stroke.depth, fill.width, fill.depth });
			Assert.Equal(Color.white, stroke.color);
			Assert.Equal(0.917647f, fill.color.r, 5);
			// Neighbouring segments stay within 10 units of each other, with a small float
			// tolerance.
			if (i > 0) Assert.InRange(Vector3.Distance(root.GetChild(i).localPosition, root.GetChild(i - 1).localPosition), 0, 10.001f);
		}

		Input.SetMouseButton(0, true);
		Engine.Frame(0.016f);
		// Pressing the button turns every fill green.
		Assert.Equal(Color.green, root.GetChild(5).GetChild(1).GetComponent<UISprite>().color);
		Assert.InRange(cursor.transform.localPosition.x, 100, 105);
		Assert.True(cursor.audio.isPlaying);
		Assert.Equal(.15f, cursor.audio.volume);

		// With a UI camera the position goes through it, so the top-right corner gives (1024/768,
		// 1).
		cursor.uiCamera = new GameObject("Camera").AddComponent<Camera>();
		Input.SetMouseButton(0, false);
		Input.mousePosition = new Vector3(1024, 768, 0);
		Engine.Frame(0.016f);
		Assert.Equal(new Vector3(1024f / 768, 1, -40), cursor.transform.localPosition);
	}

	[Fact]
	public void CursorHidesWhenIdleAndSnapsBackOnTheFirstMove () {
		CustomCursor cursor = MakeCursor();
		Input.mousePosition = new Vector3(612, 484, 0);
		Engine.Frame(0.016f);
		// After more than three idle seconds the head and the whole trail are moved out of sight,
		// past x = 100000.
		Engine.Frame(3.1f);
		Transform root = cursor.transform.parent;
		Assert.Equal(new Vector3(100000, 0, 0), cursor.transform.localPosition);
		Assert.All(Enumerable.Range(1, 19), i => Assert.True(root.GetChild(i).localPosition.x >= 100000));

		// The first move snaps every segment to the new head instead of trailing in from the
		// hidden spot.
		Input.mousePosition = new Vector3(712, 484, 0);
		Engine.Frame(0.016f);
		Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(new Vector3(200, 100, -40), root.GetChild(i).localPosition));
	}

	[Fact]
	public void BrushSoundPausesOnlyWhileAGameIsPlayingUnpaused () {
		CustomCursor cursor = MakeCursor();
		Input.SetMouseButton(0, true);
		Engine.Frame(0.016f);
		Assert.True(cursor.audio.isPlaying);

		// While a game is playing the brush sound stops.
		Make<cGame>();
		cGame.GameType.IsPlaying = true;
		Engine.Frame(0.016f);
		Assert.False(cursor.audio.isPlaying);

		// A paused game (time scale 0) lets the sound play again.
		Time.timeScale = 0;
		Engine.Frame(0.016f);
		Assert.True(cursor.audio.isPlaying);

		Input.SetMouseButton(0, false);
		Engine.Frame(0.016f);
		Assert.False(cursor.audio.isPlaying);
	}

	// 2. Delayed action, 5. Delayed message
	static DelayedMessage Counter (Trigger trigger, float delay, int[] runs, Action<DelayedMessage> setup = null) {
		// runs is a one-slot array, so the helper and the caller share the count.
		return Make<DelayedMessage>(a => {
			a.Trigger = trigger;
			a.Delay = delay;
			a.Message.Add(new EventDelegate(() => runs[0]++));
			if (setup != null) setup(a);
		});
	}

	[Theory]
	[InlineData(Trigger.OnClick, "OnClick", null)]
	[InlineData(Trigger.OnEnable, null, null)]
	[InlineData(Trigger.OnStart, null, null)]
	[InlineData(Trigger.OnHover, "OnHover", true)]
	[InlineData(Trigger.OnExitHover, "OnHover", false)]
	[InlineData(Trigger.OnPress, "OnPress", true)]
	[InlineData(Trigger.OnActivate, "OnActivate", true)]
	[InlineData(Trigger.OnDoubleClick, "OnDoubleClick", null)]
	[InlineData(Trigger.OnSelect, "OnSelect", true)]
	public void EachTriggerRunsExecuteOnceAfterTheDelay (Trigger trigger, string message, object value) {
		int[] runs = { 0 };
		DelayedMessage action = Counter(trigger, 1, runs);
		if (message != null) action.gameObject.SendMessage(message, value);
		// The 1 s delay is passed only on the second frame, at 1.2 s; the 2 s frame after it must
		// not repeat the run.
		Engine.Frame(0.6f);
		Assert.Equal(0, runs[0]);
		Engine.Frame(0.6f);
		Assert.Equal(1, runs[0]);
		Engine.Frame(2);
		Assert.Equal(1, runs[0]);
	}

	[Fact]
	public void OtherTriggersRetriggersZeroDelayAndSetDelay () {
		int[] runs = { 0 };
		GameObject go = Counter(Trigger.OnClick, 1, runs).gameObject;
		// Messages other than the chosen trigger are ignored.
		go.SendMessage("OnHover", true);
		go.SendMessage("OnPress", true);
		Engine.Frame(1.5f);
		Assert.Equal(0, runs[0]);

		go.SendMessage("OnClick");
		Engine.Frame(0.6f);
		// A second click restarts the delay, so nothing runs at 1.2 s and the run comes at 1.8 s.
		go.SendMessage("OnClick");
		Engine.Frame(0.6f);
		Assert.Equal(0, runs[0]);
		Engine.Frame(0.6f);
		Assert.Equal(1, runs[0]);

		// With no delay the messages run inside SendMessage, before any frame.
		go.GetComponent<DelayedMessage>().Delay = 0;
		go.SendMessage("OnClick");
		Assert.Equal(2, runs[0]);

		// SetDelay arms the action itself, with no trigger message.
		go.GetComponent<DelayedMessage>().SetDelay(0.5f);
		Engine.Frame(0.6f);
		Assert.Equal(3, runs[0]);
	}

	[Fact]
	public void ZeroTimeScaleStallsOnlyTheScaledCount () {
		int[] real = { 0 }, scaled = { 0 };
		Time.timeScale = 0;
		Counter(Trigger.OnEnable, 1, real);
		// IgnoreTimeScale is on unless cleared, so only this counter stalls at time scale 0.
		Counter(Trigger.OnEnable, 1, scaled, a => a.IgnoreTimeScale = false);
		Engine.Frame(1.5f);
		Assert.Equal(new[] { 1, 0 }, new[] { real[0], scaled[0] });
	}

	[Fact]
	public void DelayedMessageRunsEachDelegate () {
		int[] runs = { 0 };
		DelayedMessage action = Counter(Trigger.OnClick, 0, runs, a => a.Message.Add(new EventDelegate(() => runs[0] += 10)));
		action.gameObject.SendMessage("OnClick");
		// Both delegates run: 1 from the first, 10 from the second.
		Assert.Equal(11, runs[0]);
	}

	// 3. Delayed despawn
	[Fact]
	public void DespawnsThroughTheParentsPoolOrTheGivenOne () {
		SpawnPool pool = Make<SpawnPool>();
		// With an empty list the object despawns itself through the pool it sits under: it is
		// deactivated and stays parented to the pool.
		DelayedDeSpawn self = Make<DelayedDeSpawn>(d => d.ObjectsToDeSpawn = new Transform[0], pool.transform);
		self.gameObject.SendMessage("OnClick");
		Assert.False(self.gameObject.activeSelf);
		Assert.Same(pool.transform, self.transform.parent);

		Transform listed = new GameObject("Listed").transform;
		SpawnPool other = Make<SpawnPool>();
		// A given pool takes the listed objects, and the action's own object stays active.
		DelayedDeSpawn given = Make<DelayedDeSpawn>(d => { d.Pool = other; d.ObjectsToDeSpawn = new[] { listed }; });
		given.gameObject.SendMessage("OnClick");
		Assert.False(listed.gameObject.activeSelf);
		Assert.Same(other.transform, listed.parent);
		Assert.True(given.gameObject.activeSelf);
	}

	[Fact]
	public void WithoutAPoolNothingIsDespawned () {
		// Neither object has a pool above it, so both stay active.
		DelayedDeSpawn orphan = Make<DelayedDeSpawn>(d => d.ObjectsToDeSpawn = new Transform[0]);
		DelayedDeSpawn child = Make<DelayedDeSpawn>(d => d.ObjectsToDeSpawn = new Transform[0], new GameObject("NoPool").transform);
		orphan.gameObject.SendMessage("OnClick");
		child.gameObject.SendMessage("OnClick");
		Assert.True(orphan.gameObject.activeSelf && child.gameObject.activeSelf);
	}

	// 4. Delayed destroy
	[Fact]
	public void DestroysTheListedObjectsOrItself () {
		GameObject a = new GameObject("A"), b = new GameObject("B");
		DelayedDestroy listed = Make<DelayedDestroy>(d => d.ObjectsToDestroy = new[] { a, b });
		listed.gameObject.SendMessage("OnClick");
		// Destroyed objects compare equal to null at once, with no frame run.
		Assert.True(a == null && b == null && listed.gameObject != null);

		DelayedDestroy self = Make<DelayedDestroy>(d => d.ObjectsToDestroy = new GameObject[0]);
		self.gameObject.SendMessage("OnClick");
		// An empty list destroys the action's own object.
		Assert.True(self.gameObject == null);
	}

	// 6. Object proxy
	[Fact]
	public void ProxyFollowsEachSwitchedDirection () {
		GameObject proxy = Inactive("Proxy");
		ObjectProxy mirror = Make<ObjectProxy>(p => p.Proxy = proxy);
		// The proxy follows the object's enabling and disabling.
		Assert.True(proxy.activeSelf);
		mirror.gameObject.SetActive(false);
		Assert.False(proxy.activeSelf);

		// With Proxy_Enabling off, enabling the object no longer enables the proxy.
		mirror.Proxy_Enabling = false;
		mirror.gameObject.SetActive(true);
		Assert.False(proxy.activeSelf);

		// A cleared proxy is skipped; the test passes only if disabling does not throw.
		mirror.Proxy = null;
		mirror.gameObject.SetActive(false);
	}

	// 7. Reset tweens
	[Fact]
	public void TweensRestartOnEnableWithChildrenWhenAsked () {
		ResetTweenOnEnable reset = Make<ResetTweenOnEnable>(r => r.gameObject.AddComponent<UISprite>());
		UISprite child = Make<UISprite>(null, reset.transform);
		TweenSpriteFillAmount own = TweenSpriteFillAmount.Begin(reset.gameObject, 1, 0);
		TweenSpriteFillAmount inner = TweenSpriteFillAmount.Begin(child.gameObject, 1, 0);
		// After one second both tweens have reached 0 and stopped.
		Engine.Frame(1);
		child.gameObject.SetActive(false);

		// Re-enabling restarts only the object's own tween: its fill goes back to 1, and the
		// inactive child is left as it was.
		reset.gameObject.SetActive(false);
		reset.gameObject.SetActive(true);
		Assert.Equal(new[] { 1f, 0f }, new[] { reset.GetComponent<UISprite>().fillAmount, child.fillAmount });
		Assert.True(own.enabled && !inner.enabled);

		// With IncludeChildrens the child's tween restarts as well, even though the child is
		// inactive.
		reset.IncludeChildrens = true;
		reset.gameObject.SetActive(false);
		reset.gameObject.SetActive(true);
		Assert.Equal(1f, child.fillAmount);
		Assert.True(inner.enabled);
	}

	// 8. Sequence fader
	[Fact]
	public void ChildrenCrossFadeInRealTime () {
		// Time scale 0 must not stall the fade, since it runs in real time.
		Time.timeScale = 0;
		SequenceFader fader = Make<SequenceFader>(f => {
			f.TransitionTime = .5f;
			for (int i = 0; i < 3; i++) Make<UIWidget>(null, f.transform);
		});
		UIWidget[] widgets = fader.GetComponentsInChildren<UIWidget>();
		Func<float[]> alphas = () => widgets.Select(w => w.alpha).ToArray();
		Engine.Frame(.5f);
		Assert.Equal(new[] { 1f, 0f, 0f }, alphas());
		Engine.Frame(.5f);
		// At 1.25 s the first child is halfway through its 0.5 s cross-fade into the second, which
		// is complete by 1.5 s.
		Engine.Frame(.25f);
		Assert.Equal(new[] { .5f, .5f, 0f }, alphas());
		Engine.Frame(.25f);
		Assert.Equal(new[] { 0f, 1f, 0f }, alphas());

		// A lone child stays shown at MaxAlpha.
		SequenceFader single = Make<SequenceFader>(f => { f.MaxAlpha = .8f; Make<UIWidget>(null, f.transform); });
		Engine.Frame(2);
		Assert.Equal(.8f, single.transform.GetChild(0).GetComponent<UIWidget>().alpha);
	}

	// 9. Spin
	[Fact]
	public void SpinsAboutLocalAxesWithOrWithoutABody () {
		// 0.25 turns per second for 1 s gives 90 degrees about the local y axis, hence the
		// post-multiplied start.
		Quaternion start = Quaternion.Euler(0, 0, 90), expected = start * Quaternion.Euler(0, 90, 0);
		Spin plain = Make<Spin>(s => { s.rotationsPerSecond = new Vector3(0, .25f, 0); s.transform.rotation = start; });
		Spin body = Make<Spin>(s => { s.rotationsPerSecond = new Vector3(0, .25f, 0); s.transform.rotation = start; s.gameObject.AddComponent<Rigidbody>(); });
		Engine.Frame(1);
		foreach (Quaternion q in new[] { plain.transform.rotation, body.transform.rotation })
			Assert.Equal(new[] { expected.x, expected.y, expected.z, expected.w }, new[] { q.x, q.y, q.z, q.w }, (a, b) => Math.Abs(a - b) < 1e-5);
	}

	// 10. Fill tween
	[Fact]
	public void FillTweensFromTheCurrentValueOrSetsItAtOnce () {
		UISprite sprite = Make<UISprite>(s => s.fillAmount = .8f);
		TweenSpriteFillAmount tween = TweenSpriteFillAmount.Begin(sprite.gameObject, 1, .2f);
		// Halfway from .8 to .2 gives .5.
		Engine.Frame(.5f);
		Assert.Equal(.5f, sprite.fillAmount, 5);
		Engine.Frame(.5f);
		Assert.Equal(.2f, sprite.fillAmount, 5);
		Assert.False(tween.enabled);

		// A zero duration sets the fill at once and leaves the tween off.
		TweenSpriteFillAmount.Begin(sprite.gameObject, 0, .9f);
		Assert.Equal(.9f, sprite.fillAmount, 5);
		Assert.False(tween.enabled);
	}

	// 11. Descriptor parsing
	[Fact]
	public void ParsersReadDescriptorsAsTheirCommentsSay () {
		int i = 0, j = 0, n = 7;
		// Spaces, '(' and '=' are skipped between tokens, but a closing ')' comes back as a token.
		Assert.Equal("Level", Tools.GetNextToken(" (Level=NOTEBOOK)", ref i));
		Assert.Equal("NOTEBOOK", Tools.GetNextToken(" (Level=NOTEBOOK)", ref i));
		Assert.Equal(")", Tools.GetNextToken(" (Level=NOTEBOOK)", ref i));
		// A missing number reads as 0.
		Assert.Equal(0, Tools.ReadInt("none", ref j));
		// A missing key returns false and leaves the value as it was.
		Assert.False(Tools.ParseKey_Int("a=1", "b", ref n));
		Assert.Equal(7, n);
		float f = 0;
		Assert.True(Tools.ParseKey_Float("Speed=-2.5", "Speed", ref f));
		Assert.Equal(-2.5f, f);
		string s = null;
		Assert.True(Tools.ParseKey_String("Name=Bob,x", "Name", ref s));
		Assert.Equal("Bob", s);
		bool b = true;
		// A missing bool key still sets the value to false.
		Assert.False(Tools.ParseKey_Bool("x=1", "Flag", ref b) || b);
		Assert.True(Tools.ParseKey_Bool("Flag=True", "Flag", ref b) && b);
		int[] ints = null;
		Tools.ParseKey_IntArray("k(1,-2)", "k", ref ints);
		Assert.Equal(new[] { 1, -2 }, ints);
		float[] floats = null;
		Tools.ParseKey_FloatArray("k(1.5,2)", "k", ref floats);
		Assert.Equal(new[] { 1.5f, 2f }, floats);
		// A section keeps nested parentheses, is empty with no '(', and runs to the end when the
		// ')' is missing.
		Assert.Equal(new[] { "a(b)c", "", "abc", "2" }, new[] { Tools.ReadSection("k(a(b)c)d"), Tools.ReadSection("none"), Tools.ReadSection("k(abc"), Tools.ParseKey_Section("x(1) k(2)", "k") });
		Assert.Equal(new[] { "xyz", "" }, new[] { Tools.ParseToken("a=xyz}b", "a", "}"), Tools.ParseToken("a=xyz}b", "c") });
		Assert.Equal(new[] { 12, 0 }, new[] { Tools.ParseInt("count=12}", "count"), Tools.ParseInt("count=12}", "size") });

		Transform parent = new GameObject("Parent").transform, child = new GameObject("Child").transform;
		new GameObject("First").transform.parent = parent;
		child.parent = parent;
		Assert.Equal(new[] { 1, -1 }, new[] { Tools.IndexOfChild(child), Tools.IndexOfChild(parent, child) });
	}

	[Fact]
	public void FloatsKeepTheirFractionAndQuotedListsEndAtTheirParenthesis () {
		Assert.Equal(2.5f, Tools.ParseFloat("speed=2.5}", "speed"));
		string[] strings = null;
		Tools.ParseKey_StringArray("k('a','b')", "k", ref strings);
		Assert.Equal(new[] { "a", "b" }, strings);
		// Quoted lists stop at their closing parenthesis, even with text after it.
		Tools.ParseKey_StringArray("k('a','b') x=1", "k", ref strings);
		Assert.Equal(new[] { "a", "b" }, strings);
	}

	// 12. Usage tracking
	static void NewStart () {
		// Resets the private static cookie id to -1, as a fresh start of the program would.
		typeof(UsageTracker).GetField("cookieId", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
	}

	Match LastRequest () {
		string url = WebUtility.UrlDecode(log.ToString().Split('\n').Last(l => l.StartsWith("  URL:")));
		// Group 1 is the visitor id in __utma, group 2 the start count, group 3 the event.
		return Regex.Match(url, @"__utma=-?\d+\.(\d+)\.\d+\.\d+\.\d+\.(\d+);.*utme=(.*)&utmt=event");
	}

	[Fact]
	public void TrackerSendsEventsAndKeepsTheVisitorAcrossStarts () {
		NewStart();
		UsageTracker first = Make<UsageTracker>();
		UsageTracker copy = Make<UsageTracker>();
		// A second tracker destroys itself, and the first stays the instance.
		Assert.True(UsageTracker.Instance == first && copy == null);

		UsageTracker.LogEvent("Menu", "Open", "Play", 3);
		Assert.Contains("GameAnalytics: Menu:Open:Play = 3", log.ToString());
		Match request = LastRequest();
		// Events go out as 5(category*action*label)(value).
		Assert.Equal(new[] { "1", "5(Menu*Open*Play)(3)" }, new[] { request.Groups[2].Value, request.Groups[3].Value });
		string visitor = request.Groups[1].Value;

		Engine.Frame(2);
		// Quitting sends the session length, 2 s here, as an event.
		Engine.Quit();
		Assert.Equal("5(General*Session*Length)(2)", LastRequest().Groups[3].Value);

		NewStart();
		Make<UsageTracker>();
		UsageTracker.LogEvent("Menu", "Open");
		request = LastRequest();
		// The visitor survives a new start, the count rises to 2, and a missing value is sent as
		// 0.
		Assert.Equal(new[] { visitor, "2", "5(Menu*Open)(0)" }, new[] { request.Groups[1].Value, request.Groups[2].Value, request.Groups[3].Value });
	}

	// 13. to 16. Menu
	static readonly string[] screens = { "Campaign", "MainMenu", "Multiplayer", "Presentation", "CampaignBattleSelection", "Social" };

	static cMenuMGR MakeMenu () {
		return Make<cMenuMGR>(m => {
			GameObject[] s = screens.Select(Inactive).ToArray();
			// Only MainMenu starts active.
			new GameObject("SlidingPanel").transform.parent = s[0].transform;
			s[1].SetActive(true);
			m.scr_Campaign = s[0]; m.scr_MainMenu = s[1]; m.scr_Multiplayer = s[2];
			m.scr_Presentation = s[3]; m.scr_CampaignBattleSelection = s[4]; m.scr_Social = s[5];
		});
	}

	static string[] Shown (cMenuMGR menu) {
		return new[] { menu.scr_Campaign, menu.scr_MainMenu, menu.scr_Multiplayer, menu.scr_Presentation, menu.scr_CampaignBattleSelection, menu.scr_Social }
			.Where(s => s.activeSelf).Select(s => s.name).ToArray();
	}

	[Fact]
	public void MenuStartShowsTheChosenScreenLeavesTheSessionAndShowsAVideoAd () {
		// A NetworkManager left from a session is destroyed when the menu starts, and Instance is
		// cleared.
		NetworkManager network = Make<NetworkManager>();
		PlayerPrefs.SetInt("Level 1 Num Stars", 3);
		// A level 3 score is what lets the video ad play.
		PlayerPrefs.SetInt("Level 3 Num Stars", 2);
		cSettings.ScreenToOpenAfterLoad = eMenuScenes.Campaign_Map;
		cMenuMGR menu = MakeMenu();

		Assert.Same(menu, cMenuMGR.menuMGR);
		Assert.True(network == null && NetworkManager.Instance == null);
		Assert.Equal(new[] { "Campaign" }, Shown(menu));
		Assert.Contains("UnityAds: initialized", log.ToString());
		Assert.Contains("video ad shown\nFinished", log.ToString());
	}

	[Theory]
	[InlineData(eMenuScenes.Default, "MainMenu")]
	[InlineData(eMenuScenes.Campaign_Versus, "CampaignBattleSelection")]
	[InlineData(eMenuScenes.Multiplayer, "Multiplayer")]
	[InlineData(eMenuScenes.Presentation, "Presentation")]
	[InlineData(eMenuScenes.Challenges, "Social")]
	public void MenuStartsOnTheScreenChosen (eMenuScenes scene, string screen) {
		cSettings.ScreenToOpenAfterLoad = scene;
		Assert.Equal(new[] { screen }, Shown(MakeMenu()));
	}

	[Fact]
	public void NoAdsAfterAPurchaseAndNoVideoWithoutALevel3Score () {
		// After a purchase, ads are not initialized.
		Store.PurchasedInTest = true;
		MakeMenu();
		Assert.Contains("UnityAds: Platform not supported", log.ToString());
		Assert.DoesNotContain("UnityAds: initialized", log.ToString());

		Store.PurchasedInTest = false;
		// Stars for level 1 alone: with no level 3 score, no video ad plays.
		PlayerPrefs.SetInt("Level 1 Num Stars", 3);
		MakeMenu();
		Assert.DoesNotContain("video ad shown", log.ToString());
	}

	const string saved = "Modality=MORE_COVER_IN_TIME,Level=DESK,Player=(Radius=BIG, Speed=FAST, Color=2, AI=HUMAN_2, Mesh=3, Name='Ann')";

	static string Describe (cPlayerDescriptor p) {
		return string.Join(" ", p.Radius, p.Speed, p.Color, p.AI, p.Mesh, p.Name);
	}

	[Fact]
	public void BattleReadsTheSavedSettingsOrTheDefault () {
		cMenuMGR menu = MakeMenu();
		cSettings.SessionType = eSessionType.CAMPAIGN;
		menu.SetCampaignOff();
		Assert.Equal(eSessionType.BATTLE, cSettings.SessionType);
		Assert.Equal(eGameModality.MORE_COVER_IN_TIME, cSettings.Modality);
		Assert.Equal("NOTEBOOK", cSettings.Level);
		// With nothing saved, the defaults are two players, a human and a hard AI, on NOTEBOOK.
		Assert.Equal(new[] { "NORMAL USE_RADIUS 1 HUMAN_1 0 Player", "NORMAL USE_RADIUS 5 AI_HARD 1 Player" }, cSettings.Players.Select(Describe));

		PlayerPrefs.SetString("MultiplayerData", saved);
		menu.SetCampaignOff();
		Assert.Equal("DESK", cSettings.Level);
		Assert.Equal(new[] { "BIG FAST 2 HUMAN_2 3 Ann" }, cSettings.Players.Select(Describe));
	}

	[Fact]
	public void CampaignPanelSpringsToThePageOfTheFirstOpenLevel () {
		cMenuMGR menu = MakeMenu();
		menu.scr_Campaign.SetActive(true);
		Transform panel = menu.scr_Campaign.transform.FindChild("SlidingPanel");
		// A count of -1 marks the level sought, and a 0 at level 5 does not stop the search; level
		// 25 puts the panel two pages of 832.5 in, after one 0.02 s frame.
		PlayerPrefs.SetInt("Level 5 Num Stars", 0);
		PlayerPrefs.SetInt("Level 25 Num Stars", -1);
		menu.OffsetCampaignPanelToLastLevel();
		Engine.Frame(.02f);
		Assert.Equal(-1665f, panel.localPosition.x);

		// An earlier -1 at level 15 wins: one page in.
		PlayerPrefs.SetInt("Level 15 Num Stars", -1);
		menu.OffsetCampaignPanelToLastLevel();
		Engine.Frame(.02f);
		Assert.Equal(-832.5f, panel.localPosition.x);

		// With no marked level the panel stays at 0.
		PlayerPrefs.DeleteAll();
		menu.OffsetCampaignPanelToLastLevel();
		Engine.Frame(.02f);
		Assert.Equal(0f, panel.localPosition.x);
	}

	[Fact]
	public void LocalBattleLoadsTheSavedPlayersAndOpensTheTarget () {
		GameObject target = Inactive("LocalBattle");
		UIButtonActivateEx button = Make<UIButtonActivateEx>(b => b.target = target);
		cMenuMGR menu = MakeMenu();
		menu.SetCampaignOff();
		cSettings.SessionType = eSessionType.CAMPAIGN;
		// Switches the session to BATTLE, loads the players and opens the button's target.
		menu.OpenLocalBattleScreen(button.gameObject);
		Assert.Equal(eSessionType.BATTLE, cSettings.SessionType);
		Assert.Equal(2, cSettings.Players.Count);
		Assert.True(target.activeSelf);

		PlayerPrefs.SetString("MultiplayerData", saved);
		menu.OpenLocalBattleScreen(button.gameObject);
		Assert.Equal(new[] { "BIG FAST 2 HUMAN_2 3 Ann" }, cSettings.Players.Select(Describe));
	}

	// 17. Log in
	[Fact]
	public void LogInMovesOnOnlyWhenSignedIn () {
		GameObject next = Inactive("Next");
		scrLogin login = Make<scrLogin>(l => l.gameObject.AddComponent<ScreenTransition>().Target = next);
		// A refused sign-in keeps the log-in screen open.
		SocialManager.RefusedInTest = true;
		login.LogIn();
		Assert.True(login.gameObject.activeSelf && !next.activeSelf);

		SocialManager.RefusedInTest = false;
		login.LogIn();
		Assert.True(!login.gameObject.activeSelf && next.activeSelf);
	}

	// 18. Data holders
	[Fact]
	public void DataHoldersBuildAndAttach () {
		GameObject holder = Make<Note>(n => n.Value = "checked").gameObject;
		holder.AddComponent<scrMultiplayer>();
		holder.AddComponent<scrNetworkLoading>();
		Assert.Equal("checked", holder.GetComponent<Note>().Value);
		Assert.True(holder.GetComponent<scrMultiplayer>() != null && holder.GetComponent<scrNetworkLoading>() != null);
	}
}
