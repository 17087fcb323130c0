// Stand-in for Unity's UI components (see UnityEngine.cs): each keeps only what the scripts set.
namespace UnityEngine.UI;

public class Text : Component { public string text = ""; }

public class Button : Component { }

public class Image : Component { public Color color; }

public class Slider : Component { public float value; }
