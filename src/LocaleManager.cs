/*
 * Looks up the game's English display texts by key, then can fill one placeholder tag in the text.
 * The one-argument getLiteral reads the fixed table and falls back to the key itself, so a missing
 * entry shows its key instead of failing. The three-argument getLiteral builds on it and replaces
 * "{tag}" with the given value.
 */
using System.Collections.Generic;

/// <summary>
/// The game's texts in English, by key; an unknown key is shown as it is.
/// </summary>
public static class LocaleManager {
	/// <summary>
	/// Keys are case-sensitive and some differ from their text ("Tokio" gives "Tokyo", "sidney"
	/// gives "Sydney"), so a lookup must use these exact spellings. The initializer calls Add for
	/// each pair, so a repeated key here would make the first use of the class throw.
	/// </summary>
	static Dictionary<string, string> literals = new Dictionary<string, string>() {
		{"c/s", "c/s"},
		{"buy_for_hours", "Collect for {num} hours"},
		{"current_recollection_time", "Collecting {num} hours"},
		{"recollection_def", "No rubbish collection yet"},
		{"hire_event_def", "Hire a parade: x2 coins"},
		{"event_active_for_time", "x2 coins for {num}"},
		{"jailbot_def", "Hire the jailbot"},
		{"jailbot_active_for_time", "Jailbot on guard for {num}"},
		{"google_plus_signin", "Sign in"},
		{"sound_on", "Sound on"},
		{"sound_off", "Sound off"},
		{"tirar_ruleta", "Spin!"},
		{"rulette_wait", "Next spin in"},
		{"max_level", "Top building"},
		{"notification_recollection_ending", "Your rubbish trucks are full: come back and collect!"},
		{"time_prizes_title_coins", "Coins!"},
		{"time_prizes_title_stars", "Diamonds!"},
		{"time_prizes_text_1", "Watch a video and take these coins"},
		{"time_prizes_text_2", "Watch a video and take a diamond"},
		{"time_prizes_text_3", "Watch a video and take a big bag of coins"},
		{"time_prizes_text_4", "Watch a video and take these diamonds"},
		{"building_house1", "Small house"},
		{"building_house2", "Family house"},
		{"building_apartment1", "Apartment block"},
		{"building_apartment2", "Tower block"},
		{"building_shop1", "Mall"},
		{"building_office1", "Office block"},
		{"building_office2", "Business centre"},
		{"building_office3", "Headquarters"},
		{"building_office4", "Skyscraper"},
		{"building_office5", "World Trade Center"},
		{"pack_1", "20 diamonds"},
		{"pack_2", "60 diamonds"},
		{"pack_3", "150 diamonds"},
		{"pack_4", "400 diamonds"},
		{"pack_5", "1000 diamonds"},
		{"pack_offer", "250 diamonds"},
		{"name_boda", "Wedding day"},
		{"desc_boda", "Celebrate the wedding with a bag of diamonds"},
		{"name_cumple_sam", "Sam's birthday"},
		{"desc_cumple_sam", "Sam is celebrating: diamonds for everyone"},
		{"name_cumple_kim", "Kim's birthday"},
		{"desc_cumple_kim", "Kim is celebrating: diamonds for everyone"},
		{"name_xmas", "Christmas"},
		{"desc_xmas", "A Christmas present for your city"},
		{"name_new_year", "New Year"},
		{"desc_new_year", "Start the year with a bag of diamonds"},
		{"name_saint_valentine", "Valentine's Day"},
		{"desc_saint_valentine", "Show your city some love"},
		{"name_happyness", "Happiness Day"},
		{"desc_happyness", "Happy people build happy cities"},
		{"name_sanjordi", "Saint George's Day"},
		{"desc_sanjordi", "A book, a rose and diamonds"},
		{"name_starwars", "May the fourth"},
		{"desc_starwars", "May the diamonds be with you"},
		{"name_dia_d", "D-Day"},
		{"desc_dia_d", "Land on the beach of diamonds"},
		{"name_alpicat", "Alpicat festival"},
		{"desc_alpicat", "The home town is partying"},
		{"name_catalunya", "National Day"},
		{"desc_catalunya", "A holiday pack for your city"},
		{"name_tots_sants", "All Saints"},
		{"desc_tots_sants", "Roasted chestnuts and diamonds"},
		{"name_resaca_san_valentin", "After Valentine's"},
		{"desc_resaca_san_valentin", "Still in love with your city?"},
		{"Tokio", "Tokyo"},
		{"sidney", "Sydney"},
		{"Johanesburg", "Johannesburg"},
		{"Kuala lumpur", "Kuala Lumpur"},
		{"Phenix", "Phoenix"},
		{"tutorial_0", "Welcome, mayor! Tap the city office to buy your first building"},
		{"tutorial_6", "You found a tech! Drag two equal techs together to make a better one"}
	};

	public static string getLiteral(string key){
		string literal;
		// The null test comes first because Dictionary.TryGetValue throws on a null key; a null
		// key instead reaches the fallback and comes back as null.
		if(key != null && literals.TryGetValue(key, out literal)){
			return literal;
		}
		// An unknown key comes back unchanged: "building_house9" is shown as "building_house9".
		return key;
	}

	/// <summary>
	/// The literal with value in the place of {tag}.
	/// </summary>
	public static string getLiteral(string key, string tag, string value){
		// Every occurrence of the tag is replaced, so getLiteral("buy_for_hours", "num", "3")
		// gives "Collect for 3 hours". A tag absent from the text leaves it as it is, and an
		// unknown key has the replacement applied to the key itself.
		return getLiteral(key).Replace("{" + tag + "}", value);
	}
}
