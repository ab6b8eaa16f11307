/*
 * Cycles through seven hit sounds, playing the next every 0.3 seconds over the Epoch song in its
 * combat state, and shows the last one's name.
 */
using torberel.text;
using FSPRO;
using System.Collections.Generic;

namespace CobaltCore
{
	public class SoundTest : Route
	{
		public override bool GetShowCockpit() => false;

		private double cannonTimer = 0;
		private int idx = 0;

		public override void Render(G g)
		{
			var sounds = new List<(string, FMOD.GUID)>()
			{
				("Hits_ShieldHit", Event.Hits_ShieldHit),
				("Hits_ShieldPop", Event.Hits_ShieldPop),
				("Hits_OutgoingHit", Event.Hits_OutgoingHit),
				("Hits_DroneCollision", Event.Hits_DroneCollision),
				("Hits_Miss", Event.Hits_Miss),
				("Hits_HitHurt", Event.Hits_HitHurt),
				("Hits_HitDrone", Event.Hits_HitDrone),
			};

			Draw.Text("Playing the normal music and some attack sounds.", 10, 50);
			// idx was incremented when its sound played, so idx - 1 names the current one; after
			// eight plays, idx 8 shows entry 7 % 7 = 0.
			if (idx > 0)
				Draw.Text(sounds[(idx - 1) % sounds.Count].Item1, 10, 70);

			if (cannonTimer <= 0)
			{
				cannonTimer = 0.3;
				Audio.Play(sounds[idx++ % sounds.Count].Item2);
			}
			cannonTimer -= g.dt;
		}

		public override MusicState? GetMusic(G g) => new()
		{
			scene = Song.Epoch,
			combat = 1
		};
	}
}
