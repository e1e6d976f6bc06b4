/*
 * The constructor builds the camera, a point light, a shadow-casting spot light, the liquid
 * simulation and the music under a CalreTec root, then calls Run. Update advances the timeline by
 * each frame's time delta and derives the simulation's modifier from it. Draw renders the root
 * with the camera pushed.
 */
using Uno;
using Uno.Scenes;
using Lorsara.CalreTec;
using Tg2014_2;

/// <summary>
/// The start: builds the camera and the scene under the deferred renderer, then hands control to
/// the frame loop. The timeline runs 24 s, 2 s per particle modifier, and its end closes the demo.
/// </summary>
public class Scene1_App : Application
{
	Entity camera;
	CalreTec root;
	CubeLiquidSimulation simulation;
	Animation timeline;
	/// <summary>
	/// FrameTime seen by the previous Update. Zero means no frame has run yet.
	/// </summary>
	double lastFrameTime;

	public Scene1_App()
	{
		camera = new Entity();
		camera.Components.Add(new Transform());
		var frustum = new Frustum(60, 16f / 9f, 1, 3000);
		frustum.UseContextAspect = true;
		camera.Components.Add(frustum);
		camera.Transform.Position = new Float3(0, 6, 25);
		// Looks from (0,6,25) along (0,-6,-25), straight at the origin.
		camera.Transform.Rotation = Quaternion.LookRotation(new Float3(0, -6, -25), new Float3(0, 1, 0));

		var pointLight = new Entity();
		pointLight.Components.Add(new Transform());
		pointLight.Transform.Position = new Float3(0, 4, 4);
		var point = new PointLight();
		point.Color = new Float3(1, 0.8f, 0.6f);
		point.Intensity = 1;
		point.Range = 40;
		pointLight.Components.Add(point);

		var spotLight = new Entity();
		spotLight.Components.Add(new Transform());
		// For a spot light, the far plane of 100 is its reach and the field of view its cone. The
		// aspect of 1 matches the square shadow map.
		spotLight.Components.Add(new Frustum(60, 1, 1, 100));
		spotLight.Transform.Position = new Float3(0, 30, 10);
		spotLight.Transform.Rotation = Quaternion.LookRotation(new Float3(0, -30, -10), new Float3(0, 1, 0));
		var spot = new SpotLight();
		spot.Color = new Float3(1);
		spot.Intensity = 1;
		// A spot light that casts shadows is drawn by the shadow-map renderer rather than the
		// plain light renderer.
		spot.CastsShadows = true;
		spotLight.Components.Add(spot);

		simulation = new CubeLiquidSimulation();
		simulation.lightEnt = pointLight;
		simulation.lightColor = point.Color;
		simulation.aConstant = 1;
		simulation.aLinear = 0.05f;
		simulation.aExp = 0.001f;
		simulation.speed = 1;
		simulation.blobScale = 1;

		root = new CalreTec();
		root.AOColor = new Float3(0.3f);
		root.Focus = pointLight;
		root.DOFEnabled = true;
		root.GEnabled = true;

		var music = new Music();
		timeline = new Animation(24);
		music.Animation = timeline;

		root.Children.Add(new skybox());
		root.Children.Add(new Scenery());
		root.Children.Add(simulation);
		root.Children.Add(music);
		root.Children.Add(pointLight);
		root.Children.Add(spotLight);

		Run();
	}

	public override void Update()
	{
		// The first frame starts the timeline. Its delta is the whole of FrameTime, since
		// lastFrameTime is still zero.
		if (lastFrameTime == 0)
			timeline.Start();
		timeline.Tick(FrameTime - lastFrameTime);
		lastFrameTime = FrameTime;
		// Each modifier lasts two seconds, capped at 11. At 5.3 s the index is 2, and from 22 s on
		// it stays 11.
		simulation.modifierIndex = Math.Min(11, (int)(timeline.CurrentTime / 2));
	}

	public override void Draw()
	{
		// The camera is pushed only around root.Draw and popped straight after.
		Context.PushCamera(camera);
		root.Draw();
		Context.PopCamera();
	}
}
