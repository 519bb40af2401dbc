// Stand-in for the engine's 2D physics, kept plain: bodies move by their velocity and stop against
// other colliders, handing their momentum on to a body they hit; overlaps from placement are pushed
// apart; contacts send OnCollisionEnter2D and OnCollisionExit2D; point effectors push the bodies inside
// them. No built-in gravity and no rotation dynamics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public bool freezeRotation;

        public void AddForce(Vector2 force) { velocity += force / mass * Time.deltaTime; }
    }

    public abstract class Collider2D : Behaviour
    {
        internal int slot = -1;
        public bool isTrigger;
        public abstract bool OverlapPoint(Vector2 point);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public override bool OverlapPoint(Vector2 point) { return Physics2D.ShapeOf(this, Vector2.zero).Contains(point); }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public override bool OverlapPoint(Vector2 point) { return Physics2D.ShapeOf(this, Vector2.zero).Contains(point); }
    }

    public class PointEffector2D : Behaviour
    {
        public float forceMagnitude;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    internal static class Physics2D
    {
        const double Margin = 0.02, Slack = 1e-5;

        /// <summary>A collider in the world: a turned box (half sizes hx, hy) or a circle (radius r).</summary>
        internal struct Shape
        {
            public double x, y, c, s, hx, hy, r;
            public bool circle;
            public double Reach { get { return circle ? r : Math.Sqrt(hx * hx + hy * hy); } }

            public bool Contains(Vector2 p)
            {
                double dx = p.x - x, dy = p.y - y;
                if (circle) return dx * dx + dy * dy <= r * r;
                return Math.Abs(dx * c + dy * s) <= hx && Math.Abs(-dx * s + dy * c) <= hy;
            }
        }

        internal static Shape ShapeOf(Collider2D col, Vector2 offset)
        {
            Transform t = col.transform;
            double a = t.eulerAngles.z * Math.PI / 180.0, sx = Math.Abs(t.localScale.x), sy = Math.Abs(t.localScale.y);
            var shape = new Shape { x = t.position.x + offset.x, y = t.position.y + offset.y, c = Math.Cos(a), s = Math.Sin(a) };
            if (col is CircleCollider2D circle)
            {
                shape.circle = true;
                shape.r = circle.radius * Math.Max(sx, sy);
            }
            else
            {
                Vector2 size = ((BoxCollider2D)col).size;
                shape.hx = size.x * sx * 0.5;
                shape.hy = size.y * sy * 0.5;
            }
            return shape;
        }

        /// <summary>How deep b lies in a (negative: how far apart), and the way to push b out of a.</summary>
        static double Depth(Shape a, Shape b, out double nx, out double ny)
        {
            if (a.circle && b.circle)
            {
                double dx = b.x - a.x, dy = b.y - a.y, d = Math.Sqrt(dx * dx + dy * dy);
                nx = d > 0 ? dx / d : 0; ny = d > 0 ? dy / d : 1;
                return a.r + b.r - d;
            }
            if (a.circle || b.circle)
            {
                Shape box = a.circle ? b : a, round = a.circle ? a : b;
                double dx = round.x - box.x, dy = round.y - box.y;
                double lx = dx * box.c + dy * box.s, ly = -dx * box.s + dy * box.c;
                double px = Math.Clamp(lx, -box.hx, box.hx), py = Math.Clamp(ly, -box.hy, box.hy);
                double ox, oy, depth;
                if (px != lx || py != ly)
                {
                    ox = lx - px; oy = ly - py;
                    double d = Math.Sqrt(ox * ox + oy * oy);
                    ox /= d; oy /= d;
                    depth = round.r - d;
                }
                else if (box.hx - Math.Abs(lx) < box.hy - Math.Abs(ly))
                {
                    ox = Math.Sign(lx) >= 0 ? 1 : -1; oy = 0;
                    depth = round.r + box.hx - Math.Abs(lx);
                }
                else
                {
                    ox = 0; oy = Math.Sign(ly) >= 0 ? 1 : -1;
                    depth = round.r + box.hy - Math.Abs(ly);
                }
                // (ox, oy) points from the box to the circle, in the box's frame.
                double wx = ox * box.c - oy * box.s, wy = ox * box.s + oy * box.c;
                int sign = a.circle ? -1 : 1;
                nx = wx * sign; ny = wy * sign;
                return depth;
            }
            double best = double.MaxValue;
            nx = 0; ny = 1;
            double cx = b.x - a.x, cy = b.y - a.y;
            for (int k = 0; k < 4; k++)
            {
                double ux = k == 0 ? a.c : k == 1 ? -a.s : k == 2 ? b.c : -b.s, uy = k == 0 ? a.s : k == 1 ? a.c : k == 2 ? b.s : b.c;
                double pa = a.hx * Math.Abs(a.c * ux + a.s * uy) + a.hy * Math.Abs(-a.s * ux + a.c * uy);
                double pb = b.hx * Math.Abs(b.c * ux + b.s * uy) + b.hy * Math.Abs(-b.s * ux + b.c * uy);
                double along = cx * ux + cy * uy, overlap = pa + pb - Math.Abs(along);
                if (overlap < best)
                {
                    best = overlap;
                    nx = along >= 0 ? ux : -ux; ny = along >= 0 ? uy : -uy;
                }
            }
            return best;
        }

        static double Depth(Shape a, Shape b) { return Depth(a, b, out _, out _); }

        static bool Near(Shape a, Shape b, double extra)
        {
            double dx = a.x - b.x, dy = a.y - b.y, reach = a.Reach + b.Reach + extra;
            return dx * dx + dy * dy <= reach * reach;
        }

        static readonly Dictionary<(int, int), (Collider2D, Collider2D)> contacts = new Dictionary<(int, int), (Collider2D, Collider2D)>();
        // This step's solid colliders, their shapes and owners, by slot.
        static Collider2D[] solid;
        static Shape[] shapes;
        static GameObject[] owners;
        // Small colliders by the grid cell of their centre, so that only those near at hand are tested; big ones always are.
        const double Cell = 2;
        static readonly Dictionary<(long, long), List<int>> grid = new Dictionary<(long, long), List<int>>();
        static List<int> big;
        static (long, long)[] cells;
        static double smallReach;

        static long CellOf(double at) { return (long)Math.Round(at / Cell); }

        static void Place(int slot)
        {
            cells[slot] = (CellOf(shapes[slot].x), CellOf(shapes[slot].y));
            if (!grid.TryGetValue(cells[slot], out List<int> list)) grid[cells[slot]] = list = new List<int>();
            list.Add(slot);
        }

        /// <summary>A moved collider takes its new shape, and its new cell if it left the old one.</summary>
        static void Update(int slot)
        {
            shapes[slot] = ShapeOf(solid[slot], Vector2.zero);
            if (shapes[slot].Reach > 10 || cells[slot] == (CellOf(shapes[slot].x), CellOf(shapes[slot].y))) return;
            grid[cells[slot]].Remove(slot);
            Place(slot);
        }

        static Rigidbody2D BodyOf(Collider2D col) { return col.gameObject.GetComponent<Rigidbody2D>(); }

        static List<int> Own(GameObject go)
        {
            var slots = new List<int>();
            foreach (Component c in go.components)
                if (c is Collider2D col && col.slot >= 0 && col.slot < solid.Length && ReferenceEquals(solid[col.slot], col)) slots.Add(col.slot);
            return slots;
        }

        internal static void Step(float dt)
        {
            // What is to be destroyed at the end of this frame takes no part, as in the engine, where physics comes first.
            List<GameObject> scene = Engine.SceneObjects.Where(o => !o.doomed).ToList();
            List<Collider2D> all = scene.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => !c.Dead && !c.doomed && c.enabled).ToList();
            solid = all.Where(c => !c.isTrigger).ToArray();
            shapes = new Shape[solid.Length];
            owners = new GameObject[solid.Length];
            for (int i = 0; i < solid.Length; i++)
            {
                solid[i].slot = i;
                shapes[i] = ShapeOf(solid[i], Vector2.zero);
                owners[i] = solid[i].gameObject;
            }
            List<Rigidbody2D> bodies = scene.Where(o => o.bornFrame < Time.frameCount)
                .Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null && !b.Dead).ToList();
            big = Enumerable.Range(0, solid.Length).Where(i => shapes[i].Reach > 10).ToList();
            grid.Clear();
            cells = new (long, long)[solid.Length];
            smallReach = 0;
            for (int i = 0; i < solid.Length; i++)
                if (shapes[i].Reach <= 10)
                {
                    smallReach = Math.Max(smallReach, shapes[i].Reach);
                    Place(i);
                }

            foreach (GameObject o in scene)
                foreach (PointEffector2D effector in o.components.OfType<PointEffector2D>().Where(e => !e.Dead && e.enabled).ToList())
                {
                    List<Collider2D> area = all.Where(c => c.gameObject == o).ToList();
                    foreach (Rigidbody2D body in bodies)
                        if (body.gameObject != o && area.Any(c => c.OverlapPoint(body.transform.position)))
                            body.AddForce(((Vector2)body.transform.position - (Vector2)o.transform.position).normalized * effector.forceMagnitude);
                }

            foreach (Rigidbody2D body in bodies) PushOut(body);
            foreach (Rigidbody2D body in bodies.OrderByDescending(b => Ahead(b)).ToList())
                if (!body.Dead) Move(body, body.velocity * dt);
            Contacts();
        }

        /// <summary>How far a body stands along its own way, so that the leading body of a falling row moves first.</summary>
        static float Ahead(Rigidbody2D body)
        {
            Vector2 way = body.velocity.normalized, at = body.transform.position;
            return way.x * at.x + way.y * at.y;
        }

        static Shape Moved(Shape s, Vector2 offset)
        {
            s.x += offset.x;
            s.y += offset.y;
            return s;
        }

        static bool Blocked(List<(int mine, int other, double depth)> pairs, Vector2 offset, out int by)
        {
            // A move may go a hundredth of its length deeper, so that pieces turned a little apart slide past each other.
            double allowed = Slack + 0.01 * offset.magnitude;
            foreach (var p in pairs)
                if (Depth(shapes[p.other], Moved(shapes[p.mine], offset)) > Math.Max(p.depth, 0) + allowed)
                {
                    by = p.other;
                    return true;
                }
            by = -1;
            return false;
        }

        static readonly List<int> near = new List<int>();
        static readonly List<(int, int, double)> pushPairs = new List<(int, int, double)>(), slidePairs = new List<(int, int, double)>();

        /// <summary>The colliders that may lie within reach of one: the big ones, and the small ones of the cells about it.</summary>
        static List<int> Around(int mine, double reach)
        {
            near.Clear();
            near.AddRange(big);
            double r = shapes[mine].Reach + smallReach + reach, x = shapes[mine].x, y = shapes[mine].y;
            for (long cx = CellOf(x - r); cx <= CellOf(x + r); cx++)
                for (long cy = CellOf(y - r); cy <= CellOf(y + r); cy++)
                    if (grid.TryGetValue((cx, cy), out List<int> list)) near.AddRange(list);
            return near;
        }

        static List<(int, int, double)> PairsOf(List<int> own, double reach, List<(int, int, double)> pairs)
        {
            pairs.Clear();
            foreach (int mine in own)
                foreach (int other in Around(mine, reach))
                    if (!ReferenceEquals(owners[other], owners[mine]) && Near(shapes[mine], shapes[other], reach + Margin))
                        pairs.Add((mine, other, Depth(shapes[other], shapes[mine])));
            return pairs;
        }

        /// <summary>A body placed into a lighter or earlier-made one's place is pushed out of it.</summary>
        static void PushOut(Rigidbody2D body)
        {
            List<int> own = Own(body.gameObject);
            PairsOf(own, 0, pushPairs);
            for (int k = 0; k < pushPairs.Count; k++)
            {
                var (mine, other, depth) = pushPairs[k];
                Rigidbody2D otherBody = BodyOf(solid[other]);
                if (depth <= 1e-4 || (otherBody != null && (otherBody.mass < body.mass || (otherBody.mass == body.mass && otherBody.id > body.id)))) continue;
                double now = Depth(shapes[other], shapes[mine], out double nx, out double ny);
                if (now > 1e-4) Slide(body, own, new Vector2((float)(nx * now), (float)(ny * now)), out _);
            }
        }

        /// <summary>Moves a body as far along its way as nothing blocks, and tells which collider blocked it and the way out of it.</summary>
        static int Slide(Rigidbody2D body, List<int> own, Vector2 way, out Vector2 normal)
        {
            var pairs = PairsOf(own, way.magnitude, slidePairs);
            float free = 1f, hi = 1f;
            if (Blocked(pairs, way, out int by) && !Blocked(pairs, way / 1024f, out by))
            {
                float lo = 0f;
                for (int i = 0; i < 10; i++)
                {
                    float mid = (lo + hi) * 0.5f;
                    if (Blocked(pairs, way * mid, out int hit)) { hi = mid; by = hit; }
                    else lo = mid;
                }
                free = lo;
            }
            else if (by >= 0) free = 0f;
            normal = Vector2.zero;
            if (by >= 0)
            {
                int mine = pairs.First(p => p.Item2 == by).Item1;
                Depth(shapes[by], Moved(shapes[mine], way * hi), out double nx, out double ny);
                normal = new Vector2((float)nx, (float)ny);
            }
            body.transform.position += (Vector3)(way * free);
            foreach (int mine in own) Update(mine);
            return by;
        }

        /// <summary>A blocked body and what blocked it share the speed into each other; its sliding slows by half the speed it lost.</summary>
        static void Move(Rigidbody2D body, Vector2 way)
        {
            List<int> own = Own(body.gameObject);
            if ((way.x == 0f && way.y == 0f) || own.Count == 0)
            {
                body.transform.position += (Vector3)way;
                return;
            }
            int hit = Slide(body, own, way, out Vector2 n);
            if (hit < 0) return;
            Collider2D mine = solid[own[0]], by = solid[hit];
            // A new contact is told with the speeds the two came with.
            if (contacts.TryAdd(Key(mine, by), (mine, by))) Tell("OnCollisionEnter2D", mine, by);
            // Then the two go on together along the contact: the momentum into a body is shared with it, a collider without one takes it all.
            Rigidbody2D other = BodyOf(by);
            float vn = Vector2.Dot(body.velocity, n), on = other != null ? Vector2.Dot(other.velocity, n) : 0f;
            if (vn >= on) return;
            float common = other == null ? 0f : (body.mass * vn + other.mass * on) / (body.mass + other.mass);
            if (other != null) other.velocity += n * (common - on);
            Vector2 along = body.velocity - n * vn;
            float loss = Math.Max(0f, 0.5f * (common - vn)), speed = along.magnitude;
            body.velocity = n * common + (speed > loss ? along * (1f - loss / speed) : Vector2.zero);
        }

        static (int, int) Key(Collider2D a, Collider2D b) { return a.id < b.id ? (a.id, b.id) : (b.id, a.id); }

        static void Tell(string message, Collider2D a, Collider2D b)
        {
            Engine.SendMessage(a.gameObject, message, new Collision2D { gameObject = b.gameObject });
            Engine.SendMessage(b.gameObject, message, new Collision2D { gameObject = a.gameObject });
        }

        /// <summary>Colliders that touch, one of them with a body, are in contact; new contacts enter, lost ones exit.</summary>
        static void Contacts()
        {
            var now = new Dictionary<(int, int), (Collider2D, Collider2D)>();
            bool[] body = new bool[solid.Length];
            for (int i = 0; i < solid.Length; i++)
                if (!solid[i].Dead)
                {
                    Update(i);
                    body[i] = BodyOf(solid[i]) != null;
                }
            for (int i = 0; i < solid.Length; i++)
            {
                if (solid[i].Dead || big.Contains(i)) continue;
                foreach (int j in Around(i, Margin))
                {
                    if (solid[j].Dead || (!body[i] && !body[j]) || ReferenceEquals(owners[i], owners[j]) || !Near(shapes[i], shapes[j], Margin)) continue;
                    if (Depth(shapes[i], shapes[j]) > -Margin) now[Key(solid[i], solid[j])] = (solid[i], solid[j]);
                }
            }
            foreach (var pair in contacts.ToList())
                if (!now.ContainsKey(pair.Key))
                {
                    contacts.Remove(pair.Key);
                    if (!pair.Value.Item1.Dead && !pair.Value.Item2.Dead) Tell("OnCollisionExit2D", pair.Value.Item1, pair.Value.Item2);
                }
            foreach (var pair in now)
                if (contacts.TryAdd(pair.Key, pair.Value)) Tell("OnCollisionEnter2D", pair.Value.Item1, pair.Value.Item2);
        }
    }
}
