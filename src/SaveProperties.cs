/*
 * Lists the kinds of saved value, each marked with a Description attribute holding a lowercase key
 * text.
 */
using System.ComponentModel;

/// <summary>
/// Keys of the saved values.
/// </summary>
public enum SaveProperties
{
	[Description("current_item")]
	CURRENT_ITEM,
	[Description("current_level")]
	CURRENT_LEVE,
	[Description("max_level")]
	MAX_LEVEL,
	[Description("current_points")]
	CURRENT_POINTS,
	[Description("current_save_point")]
	CURRENT_SAVE_POINT,
	[Description("level_points")]
	LEVEL_POINTS,
	[Description("level_stars")]
	LEVEL_STARS,
	[Description("game_complete")]
	GAME_COMPLETE,
	[Description("audio_enabled")]
	AUDIO_ENBLED
}
