// Plain stand-in for the Unity engine: box colliders, raycasts, layers and cameras.
using System;

namespace UnityEngine {

	public class Collider : Component {}

	// An axis-aligned box around its object's position.
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		// How far along the ray it enters the box; -1 when it misses or starts inside.
		internal float Enter(Vector3 origin, Vector3 direction) {
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Vector3 centre = transform.position;
			for (int i = 0; i < 3; i++) {
				float offset = origin[i] - centre[i], half = size[i] / 2;
				if (direction[i] == 0) {
					if (Math.Abs(offset) > half) return -1;
					continue;
				}
				float a = (-half - offset) / direction[i], b = (half - offset) / direction[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		// The nearest box collider of an active object on a layer in the mask, within the distance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			foreach (GameObject o in PlayerLoop.objects) {
				BoxCollider box = o.GetComponent<BoxCollider>();
				if (box is null || !o.activeInHierarchy || (layerMask & 1 << o.layer) == 0) continue;
				float enter = box.Enter(origin, direction);
				if (enter >= 0 && enter <= distance) {
					distance = enter;
					hitInfo.collider = box;
					hitInfo.point = origin + direction * enter;
				}
			}
			return !(hitInfo.collider is null);
		}
	}

	public static class LayerMask {
		// The layer names, as Unity's tag manager would hold them; -1 for a name it lacks.
		public static int NameToLayer(string layerName) { return Array.IndexOf(PlayerLoop.layers, layerName); }
	}

	// A perspective camera with Unity's default 60 degree field of view.
	public class Camera : Behaviour {
		public Rect pixelRect;
		static readonly float tanHalfView = (float)Math.Tan(Math.PI / 6);

		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera").camera; } }

		public Ray ScreenPointToRay(Vector3 position) {
			float x = ((position.x - pixelRect.x) / pixelRect.width * 2 - 1) * tanHalfView * pixelRect.width / pixelRect.height;
			float y = ((position.y - pixelRect.y) / pixelRect.height * 2 - 1) * tanHalfView;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 view = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float x = view.x / view.z / tanHalfView * pixelRect.height / pixelRect.width, y = view.y / view.z / tanHalfView;
			return new Vector3(pixelRect.x + (x + 1) / 2 * pixelRect.width, pixelRect.y + (y + 1) / 2 * pixelRect.height, view.z);
		}
	}
}
