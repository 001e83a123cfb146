// Stand-ins for the store (billing) and sign-in services. The store answers that nothing was
// bought and sign-in succeeds; only the tests' own calls may change either answer.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public static class Store {
	internal static bool PurchasedInTest;

	public static void Initialize () { }

	public static bool HasPurchasedAnything () { return PurchasedInTest; }
}

public static class SocialManager {
	internal static bool RefusedInTest;

	public static void StartAuthentification (System.Action<bool> onDone, bool silent) { onDone(!RefusedInTest); }
}
