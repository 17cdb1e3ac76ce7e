// Stand-in for Unity's built-in components (Unity is not here): colliders, Renderer, Camera, Light, AudioSource.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material material;

        public Material sharedMaterial
        {
            get { return material ?? (material = new Material { name = "Default-Material" }); }
            set { material = value; }
        }
    }

    /// <summary>Nothing is drawn. Points map as an orthographic camera at the transform would map them.</summary>
    public sealed class Camera : Behaviour
    {
        public float depth;
        public float orthographicSize = 1f;
        public bool orthographic = true;
        public int cullingMask = -1;

        /// <summary>The enabled camera tagged MainCamera; a scene without one gets "Main Camera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = (Camera)go.GetComponent(typeof(Camera));
                    if (cam != null && cam.enabled)
                    {
                        return cam;
                    }
                }
                // When no enabled camera is tagged MainCamera, this stub creates one, unlike
                // Unity, where Camera.main is then null.
                var made = new GameObject("Main Camera");
                made.tag = "MainCamera";
                return made.AddComponent<Camera>();
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                var all = new List<Camera>();
                foreach (Camera cam in FindObjectsOfType<Camera>())
                {
                    if (cam.enabled)
                    {
                        all.Add(cam);
                    }
                }
                return all.ToArray();
            }
        }

        public float aspect
        {
            get { return Screen.width / (float)Screen.height; }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
                (local.y / orthographicSize + 1f) * 0.5f * Screen.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                (position.y / Screen.height * 2f - 1f) * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward) { camera = this };
        }
    }

    public sealed class Light : Behaviour
    {
        public float range = 10f;
    }

    /// <summary>Nothing is heard: it keeps its settings and whether it plays.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        private bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = clip != null;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Pause()
        {
            playing = false;
        }

        /// <summary>
        /// Empty body: no clip is played and isPlaying is unchanged, unlike Unity, which plays the
        /// clip once.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }
}
