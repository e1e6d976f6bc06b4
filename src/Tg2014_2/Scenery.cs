/*
 * Draws a fixed OBJ model each time this scene node is drawn; the model is built once, from a byte
 * range of a bundled buffer.
 */
using Uno;
using Uno.Collections;
using Uno.Content.Models;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Runtime.Implementation.Internal;

using g = Uno.Graphics;

namespace Tg2014_2
{
	public class Scenery : Node
	{
		OBJFile file;	

		protected override void OnDraw()
		{
			file.Draw();	
		}

        public Scenery()
        {
	        // Takes a fixed sub-range of bundle entry 2, so the model is built once here and not
	        // on every frame.
	        file = new OBJFile(((Buffer)BundleRegistry.Get(2)).CreateReadOnlySubBuffer(4782511, 8980));
        }


		
	}
}
