// Stand-in for the Unity engine (not Unity itself): sound, sprites, text and colliders. Nothing is
// drawn or heard: a sound that plays prints a line, and Player.Look lists what would be seen.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        int playedFrame = -1;

        // A looping source plays on; another stops after the frame it started.
        public bool isPlaying
        {
            get { return playedFrame >= 0 && (loop || playedFrame == Player.frame); }
        }

        public void Play()
        {
            playedFrame = Player.frame;
            Console.WriteLine("sound " + gameObject.name);
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public Color color;
    }

    public class BoxCollider : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { name = texture?.name };
        }
    }

    public class Texture2D : Object
    {
    }
}
