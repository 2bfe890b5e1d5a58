/*
 * Gives typed static access to translated strings. Each property passes a fixed term key to Get,
 * which calls LocalizationManager.GetTermTranslation, so every read looks the term up again in the
 * current language. Nested classes group keys by the prefix before the slash, such as "Button/ok".
 * Property names replace spaces in a key with underscores, as a_game_by reads "Label/a game by".
 */
using UnityEngine;


namespace I2.Loc
{
	public static class ScriptLocalization
	{
		/// <summary>
		/// Takes right-to-left fixing from the current language's IsRight2Left flag, with a maximum
		/// line length of 0 and no number ignoring; each longer overload replaces one more of these
		/// defaults.
		/// </summary>
		public static string Get(string Term){ return LocalizationManager.GetTermTranslation(Term, LocalizationManager.IsRight2Left, 0, false); }
		/// <summary>
		/// Lets the caller force or skip right-to-left fixing whatever the current language is.
		/// </summary>
		public static string Get(string Term, bool FixForRTL){ return LocalizationManager.GetTermTranslation(Term, FixForRTL, 0, false); }
		/// <summary>
		/// Adds a line length for the right-to-left fix while still passing false for ignoring
		/// numbers.
		/// </summary>
		public static string Get(string Term, bool FixForRTL, int maxLineLengthForRTL){ return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, false); }
		/// <summary>
		/// This overload is the one that passes every argument through as given.
		/// </summary>
		public static string Get(string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers){ return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers); }

	/// <summary>
	/// Top-level terms have no category prefix, so the key is the bare name.
	/// </summary>
	public static string DefaultFont { get{ return Get ("DefaultFont"); } }
	/// <summary>
	/// Distinct from Button.INFO, Driverz.INFO and Label.INFO, which read different keys under
	/// their own prefixes.
	/// </summary>
	public static string INFO { get{ return Get ("INFO"); } }
	
	/// <summary>
	/// Terms under the Button/ prefix; each property name matches the key after the slash.
	/// </summary>
	public static class Button
	{
		public static string about { get{ return ScriptLocalization.Get ("Button/about"); } }
		public static string achievements { get{ return ScriptLocalization.Get ("Button/achievements"); } }
		public static string cancel { get{ return ScriptLocalization.Get ("Button/cancel"); } }
		public static string drive { get{ return ScriptLocalization.Get ("Button/drive"); } }
		public static string exit { get{ return ScriptLocalization.Get ("Button/exit"); } }
		public static string highscores { get{ return ScriptLocalization.Get ("Button/highscores"); } }
		public static string INFO { get{ return ScriptLocalization.Get ("Button/INFO"); } }
		public static string login { get{ return ScriptLocalization.Get ("Button/login"); } }
		public static string logout { get{ return ScriptLocalization.Get ("Button/logout"); } }
		public static string next { get{ return ScriptLocalization.Get ("Button/next"); } }
		public static string ok { get{ return ScriptLocalization.Get ("Button/ok"); } }
		public static string open { get{ return ScriptLocalization.Get ("Button/open"); } }
		public static string settings { get{ return ScriptLocalization.Get ("Button/settings"); } }
		public static string shop { get{ return ScriptLocalization.Get ("Button/shop"); } }
		public static string start { get{ return ScriptLocalization.Get ("Button/start"); } }
		public static string upgrades { get{ return ScriptLocalization.Get ("Button/upgrades"); } }
	}
	
	/// <summary>
	/// Terms under the Driverz/ prefix, read through the same Get overload with the current
	/// language's RTL setting.
	/// </summary>
	public static class Driverz
	{
		public static string Butch { get{ return ScriptLocalization.Get ("Driverz/Butch"); } }
		public static string Eddie { get{ return ScriptLocalization.Get ("Driverz/Eddie"); } }
		public static string Frank { get{ return ScriptLocalization.Get ("Driverz/Frank"); } }
		public static string Fred { get{ return ScriptLocalization.Get ("Driverz/Fred"); } }
		public static string INFO { get{ return ScriptLocalization.Get ("Driverz/INFO"); } }
		public static string Jaqueline { get{ return ScriptLocalization.Get ("Driverz/Jaqueline"); } }
	}
	
	/// <summary>
	/// Terms under the Label/ prefix; where a key has spaces, the property name uses underscores,
	/// as made_by reads "Label/made by".
	/// </summary>
	public static class Label
	{
		public static string a_game_by { get{ return ScriptLocalization.Get ("Label/a game by"); } }
		public static string about { get{ return ScriptLocalization.Get ("Label/about"); } }
		public static string buy_to_unlock { get{ return ScriptLocalization.Get ("Label/buy to unlock"); } }
		public static string buy_to_upgrade { get{ return ScriptLocalization.Get ("Label/buy to upgrade"); } }
		public static string car { get{ return ScriptLocalization.Get ("Label/car"); } }
		public static string category { get{ return ScriptLocalization.Get ("Label/category"); } }
		public static string collect { get{ return ScriptLocalization.Get ("Label/collect"); } }
		public static string confirm { get{ return ScriptLocalization.Get ("Label/confirm"); } }
		public static string contains { get{ return ScriptLocalization.Get ("Label/contains"); } }
		public static string crate { get{ return ScriptLocalization.Get ("Label/crate"); } }
		/// <summary>
		/// Keys with spaces and keys with underscores both occur here: crate_packs reads
		/// "Label/crate packs", while crate_info reads "Label/crate_info". The property name alone
		/// does not show which form the key uses.
		/// </summary>
		public static string crate_packs { get{ return ScriptLocalization.Get ("Label/crate packs"); } }
		/// <summary>
		/// A different key from Text.crate_info, which reads "Text/crate_info".
		/// </summary>
		public static string crate_info { get{ return ScriptLocalization.Get ("Label/crate_info"); } }
		public static string crates { get{ return ScriptLocalization.Get ("Label/crates"); } }
		public static string credit_packs { get{ return ScriptLocalization.Get ("Label/credit packs"); } }
		public static string driver { get{ return ScriptLocalization.Get ("Label/driver"); } }
		public static string game_over { get{ return ScriptLocalization.Get ("Label/game over"); } }
		public static string huge_crate { get{ return ScriptLocalization.Get ("Label/huge_crate"); } }
		public static string INFO { get{ return ScriptLocalization.Get ("Label/INFO"); } }
		public static string invincible { get{ return ScriptLocalization.Get ("Label/invincible"); } }
		public static string language { get{ return ScriptLocalization.Get ("Label/language"); } }
		public static string large_crate { get{ return ScriptLocalization.Get ("Label/large_crate"); } }
		public static string level { get{ return ScriptLocalization.Get ("Label/level"); } }
		/// <summary>
		/// Each access does a fresh lookup, so a string kept from an earlier read stays in the old
		/// language after a switch.
		/// </summary>
		public static string loading { get{ return ScriptLocalization.Get ("Label/loading"); } }
		public static string locked { get{ return ScriptLocalization.Get ("Label/locked"); } }
		public static string made_by { get{ return ScriptLocalization.Get ("Label/made by"); } }
		public static string medium_bag { get{ return ScriptLocalization.Get ("Label/medium_bag"); } }
		public static string music { get{ return ScriptLocalization.Get ("Label/music"); } }
		public static string next { get{ return ScriptLocalization.Get ("Label/next"); } }
		public static string next_reward { get{ return ScriptLocalization.Get ("Label/next reward"); } }
		public static string open { get{ return ScriptLocalization.Get ("Label/open"); } }
		public static string or { get{ return ScriptLocalization.Get ("Label/or"); } }
		public static string placeholder { get{ return ScriptLocalization.Get ("Label/placeholder"); } }
		public static string reload { get{ return ScriptLocalization.Get ("Label/reload"); } }
		/// <summary>
		/// reminder_text and reminder_title keep underscores in the key itself, so here the names
		/// match the keys exactly.
		/// </summary>
		public static string reminder_text { get{ return ScriptLocalization.Get ("Label/reminder_text"); } }
		public static string reminder_title { get{ return ScriptLocalization.Get ("Label/reminder_title"); } }
		public static string reward { get{ return ScriptLocalization.Get ("Label/reward"); } }
		public static string shoot { get{ return ScriptLocalization.Get ("Label/shoot"); } }
		public static string small_bag { get{ return ScriptLocalization.Get ("Label/small_bag"); } }
		public static string sound { get{ return ScriptLocalization.Get ("Label/sound"); } }
		public static string special_offer { get{ return ScriptLocalization.Get ("Label/special offer"); } }
		public static string special_thanks { get{ return ScriptLocalization.Get ("Label/special thanks"); } }
		public static string supplies { get{ return ScriptLocalization.Get ("Label/supplies"); } }
		public static string total { get{ return ScriptLocalization.Get ("Label/total"); } }
		public static string vibration { get{ return ScriptLocalization.Get ("Label/vibration"); } }
		public static string weapon { get{ return ScriptLocalization.Get ("Label/weapon"); } }
	}
	
	/// <summary>
	/// Terms under the Text/ prefix; spaces in these keys also become underscores in the property
	/// names.
	/// </summary>
	public static class Text
	{
		/// <summary>
		/// Shares its name with Label.crate_info but reads the Text/ key.
		/// </summary>
		public static string crate_info { get{ return ScriptLocalization.Get ("Text/crate_info"); } }
		public static string do_you_want_to_quit { get{ return ScriptLocalization.Get ("Text/do you want to quit"); } }
		public static string first_upgrade_dialog { get{ return ScriptLocalization.Get ("Text/first upgrade dialog"); } }
		public static string get_supplies { get{ return ScriptLocalization.Get ("Text/get supplies"); } }
		public static string how_to_drive { get{ return ScriptLocalization.Get ("Text/how to drive"); } }
		public static string sign_in_please { get{ return ScriptLocalization.Get ("Text/sign in please"); } }
		public static string welcome { get{ return ScriptLocalization.Get ("Text/welcome"); } }
	}

	}
}
