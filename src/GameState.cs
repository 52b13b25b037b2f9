using UnityEngine;

//We can access the variables from here from other script
public class GameState
{
    public static bool continuousPaint;
	public static int selectedNumber = 1;
    /// <summary>
    /// Stays transparent black (all channels zero) until a colour is assigned.
    /// </summary>
    public static Color selectedColor;
    public static Sprite colorImage, grayImage;
    public static string libraryItemName;
	
}
