/*
 * Holds shared colour constants for camera path drawing, plus a preview-support query that always
 * reports support with empty explanatory text.
 */
using UnityEngine;

public class CameraPathColours
{
    /// <summary>
    /// These are public static mutable fields, so changing one affects every later reader.
    /// </summary>
    public static Color RED = new Color(0.6f, 0.0f, 0.0f);
    public static Color GREEN = new Color(0.0f, 0.5f, 0.0f);
    public static Color DARKGREEN = new Color(0.0f, 0.2f, 0.0f);
    public static Color BLUE = new Color(0.0f, 0.0f, 0.6f);
    public static Color GREY = new Color(0.6f, 0.6f, 0.6f);
    public static Color DARKGREY = new Color(0.2f, 0.2f, 0.2f);
    public static Color CYAN = new Color(0.0f, 0.3f, 0.8f);
    public static Color PURPLE = new Color(0.5f, 0.1f, 0.5f);
    public static Color MAGENTA = new Color(0.8f, 0.1f, 0.8f);
    public static Color WHITE = new Color(1.0f, 1.0f, 1.0f); // Default gizmo colour
}

public class CameraPathPreviewSupport
{
    /// <summary>
    /// Hardcoded to true; previewSupportedText below pairs with it and is always empty.
    /// </summary>
    public static bool previewSupported
    {
        get
        {
            return true;
        }
    }

    public static string previewSupportedText
    {
        get
        {
            return "";
        }
    }
}

public class XMLVariableConverter
{
}
