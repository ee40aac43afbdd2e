// Stand-in for the Unity engine's UI text, which shows nothing: the host reads it.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}
