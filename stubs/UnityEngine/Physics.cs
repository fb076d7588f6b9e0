// Stand-in for the Unity engine's 2D physics, without collisions between bodies: bodies move by their
// velocity and gravity each frame, colliders are circles, and a ray cast at a point finds the circle that
// holds it.
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1;
		public void AddForce(Vector2 force) => velocity += force * Physics2D.fixedStep;
	}

	public class Collider2D : Behaviour
	{
		public bool IsTouching(Collider2D other) => other && this is CircleCollider2D a && other is CircleCollider2D b && a.isActiveAndEnabled && b.isActiveAndEnabled
			&& Vector2.Distance(a.center, b.center) <= a.worldRadius + b.worldRadius;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal Vector2 center => transform.position;
		internal float worldRadius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public static implicit operator bool(RaycastHit2D hit) => hit.collider;
	}

	public struct LayerMask
	{
		/// <summary>The layers the game's objects use; the host puts pops on them.</summary>
		public static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "ball", "coin", "item" };
		public static int NameToLayer(string name) => System.Array.IndexOf(names, name);
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal const float fixedStep = 0.02f;

		internal static void Step(float dt)
		{
			foreach (var go in Engine.objects.ToList())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				var body = go.GetComponent<Rigidbody2D>();
				if (body == null) continue;
				body.velocity += gravity * body.gravityScale * dt;
				go.transform.position += (Vector3)(body.velocity * dt);
			}
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			foreach (var go in Engine.objects.ToList().AsEnumerable().Reverse())
			{
				if (go.destroyed || !go.activeInHierarchy || (layerMask & 1 << go.layer) == 0) continue;
				foreach (var c in go.GetComponents<CircleCollider2D>())
					if (c.enabled && Vector2.Distance(c.center, origin) <= c.worldRadius) return new RaycastHit2D { collider = c };
			}
			return new RaycastHit2D();
		}
	}
}
