/*
 * Static read and write access to PlayerPrefs, where each key is the Description text of a
 * SaveProperties member. Per-level keys add "_" and the level number. Booleans are stored as 1 or
 * 0. The current and max level default to 1 and audio defaults to enabled. Level points and stars
 * are only overwritten by a higher value.
 */
using UnityEngine;

public class SaveAndLoadUtil {

	public static string getCurrentItem(){
		return PlayerPrefs.GetString(DescriptionUtil.getDescription(SaveProperties.CURRENT_ITEM));
	}
	
	public static int getCurrentLevel(){
		// Defaults to 1 when no level has been stored.
		return PlayerPrefs.GetInt(DescriptionUtil.getDescription(SaveProperties.CURRENT_LEVE),1);
	}
	
	public static int getMaxLevel(){
		return PlayerPrefs.GetInt(DescriptionUtil.getDescription(SaveProperties.MAX_LEVEL),1);
	}
	public static int getCurrentPoints(){
		return PlayerPrefs.GetInt(DescriptionUtil.getDescription(SaveProperties.CURRENT_POINTS));
	}
	
		public static int getCurrentSavePoint(){
		return PlayerPrefs.GetInt(DescriptionUtil.getDescription(SaveProperties.CURRENT_SAVE_POINT));
	}
	
	public static int getLevelPoints(int level){
		
		
		string value = DescriptionUtil.getDescription(SaveProperties.LEVEL_POINTS);
		
		// Example: level 3 reads the key made of the description followed by "_3".
		value+= "_"+level.ToString();
		
		return PlayerPrefs.GetInt(value,0);
		
	}

	public static int getLevelStarts(int level){
		
		
		string value = DescriptionUtil.getDescription(SaveProperties.LEVEL_STARS);
		
		value+= "_"+level.ToString();
		
		return PlayerPrefs.GetInt(value,0);
		
	}
	
	public static bool getGameComplet(){
		
		// Only a stored 1 reads as true; an absent key reads false.
		return PlayerPrefs.GetInt(DescriptionUtil.getDescription(SaveProperties.GAME_COMPLETE),0) == 1;
		
	}
	
	public static bool getAudioEnabled(){
		
		// Audio counts as enabled until a value other than 1 is stored.
		return PlayerPrefs.GetInt(DescriptionUtil.getDescription(SaveProperties.AUDIO_ENBLED),1) == 1;
		
	}
	
	public static void setCurrentItem(string currentItem){
		PlayerPrefs.SetString(DescriptionUtil.getDescription(SaveProperties.CURRENT_ITEM),currentItem);
	}
	
	public static void setCurrentLevel(int level){
		
		PlayerPrefs.SetInt(DescriptionUtil.getDescription(SaveProperties.CURRENT_LEVE),level);
		
		// The max level only rises: setting 4 while the max is 6 leaves it at 6, and setting 7
		// raises it to 7.
		if(level > getMaxLevel()){
			
			setMaxLevel(level);
			
		}
		
	}
	
		public static void setMaxLevel(int level){
		
		PlayerPrefs.SetInt(DescriptionUtil.getDescription(SaveProperties.MAX_LEVEL),level);
		
	}
	public static void setCurrentPoints(int points){
		PlayerPrefs.SetInt(DescriptionUtil.getDescription(SaveProperties.CURRENT_POINTS),points);
	}
	
	public static void setCurrentSavePoint(int savePoint){
		PlayerPrefs.SetInt(DescriptionUtil.getDescription(SaveProperties.CURRENT_SAVE_POINT), savePoint);
	}
	
	public static void setLevelPoints(int level, float points){
		string value = DescriptionUtil.getDescription(SaveProperties.LEVEL_POINTS);
		
		value+= "_"+level.ToString();
		
		// An absent key reads as 0. Points are truncated on write, so 12.9 beats a stored 12 but
		// is saved as 12 again.
		if(PlayerPrefs.GetInt(value) < points){
			
			PlayerPrefs.SetInt(value,(int)points);
			
		}
		
	}
	
		public static void setLevelStarts(int level, int stars){
		string value = DescriptionUtil.getDescription(SaveProperties.LEVEL_STARS);
		
		value+= "_"+level.ToString();
		
		// Keeps the best star count; a value not above the stored one is ignored.
		if(PlayerPrefs.GetInt(value) < stars){
			
			PlayerPrefs.SetInt(value,stars);
			
		}
		
	}
	
	public static void setGameComplet(bool gameComplete){
		
		PlayerPrefs.SetInt(DescriptionUtil.getDescription(SaveProperties.GAME_COMPLETE),gameComplete ? 1 : 0);
		
	}
	
	public static void setAudioEnabled(bool audioEnabled){
		
		PlayerPrefs.SetInt(DescriptionUtil.getDescription(SaveProperties.AUDIO_ENBLED),audioEnabled ? 1 : 0);
		
	}
	
}
