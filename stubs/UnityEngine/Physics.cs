// Stands in for the Unity engine (part 8): Physics.Raycast over collider boxes.
namespace UnityEngine
{
	/// <summary>
	/// Ray tests. A point hits the front-most (smallest world z) object active in the hierarchy whose
	/// enabled Collider or Collider2D box (position ± size/2 in x and y) holds it; on equal z the later
	/// created object is in front.
	/// </summary>
	public static class Physics
	{
		/// <summary>True when the front-most collider at the ray's point is a Collider (a Collider2D in front,
		/// the UI, takes the tap and gives false).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Collider hit = FrontMost(ray.origin) as Collider;
			if (hit is null) return false;
			hitInfo.collider = hit;
			return true;
		}

		/// <summary>The front-most enabled Collider or Collider2D whose box holds the point, else null.</summary>
		internal static Component FrontMost(Vector3 point)
		{
			Component best = null;
			float bestZ = 0;
			foreach (GameObject g in EngineLoop.objects)
			{
				Component box = null;
				Vector3 size = new Vector3(0, 0, 0);
				foreach (Component c in g.components)
				{
					if (c is Collider c3 && c3.enabled) { box = c3; size = c3.size; break; }
					if (c is Collider2D c2 && c2.enabled && box is null) { box = c2; size = c2.size; }
				}
				if (box is null || !g.activeInHierarchy) continue;
				Vector3 p = g.transform.position;
				if (point.x < p.x - size.x / 2 || point.x > p.x + size.x / 2) continue;
				if (point.y < p.y - size.y / 2 || point.y > p.y + size.y / 2) continue;
				if (best is null || p.z <= bestZ) { best = box; bestZ = p.z; }
			}
			return best;
		}
	}
}
