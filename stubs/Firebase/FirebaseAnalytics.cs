// Stand-in for Firebase Analytics: the game only names the class (an alias), it logs no event through it.
namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
	}
}
