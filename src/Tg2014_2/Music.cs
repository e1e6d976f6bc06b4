/*
 * Puts the window in fullscreen with no cursor and makes it close on Escape. It also ties a
 * looping music track to an Animation. The loop starts and is paused at once. When the assigned
 * animation starts, playback jumps to the animation's current time and resumes. When the animation
 * stops, the window closes.
 */
using Uno;
using Uno.Scenes;
using Uno.Platform;

using Lorsara.CalreTec;
using Lorsara.CalreTec.Geometry;
using Tg2014_2;
using Uno.BundleAccess.Generated;
using Uno.Graphics;
using Experimental.Audio;

namespace Tg2014_2
{
	public class Music : Node {
        Animation anim;
        Sound s;
        Channel c;
		public Animation Animation {
            set {
			    anim = value;
				anim.Started += PlayMusic;
				anim.Stopped += StopMusic;
			}
		}

        void PlayMusic() {
            c.Position = anim.CurrentTime;
            c.Play();
        }

        void StopMusic() {
            Application.Current.Window.Close();
        }

        void CloseOnEsc(object sender, KeyEventArgs e) {
            if (e.Key==Key.Escape)
                Application.Current.Window.Close();
        }

        public Music() {
            Application.Current.Window.Title = "Broken by design - WYSIWYG(2014)";
            Application.Current.Window.Fullscreen = true;
            Application.Current.Window.KeyDown += CloseOnEsc;
            Application.Current.Window.PointerCursor = PointerCursor.None;
			s = new Sound(AppBundle.Source.music_mp3);
			// Pausing right after PlayLoop keeps a channel whose Position PlayMusic can set later.
			c = s.PlayLoop();
            c.Pause();
        }
	}
}
