// Stand-in for the engine's 2D physics, kept plain: at a fixed step, bodies move by their velocity; the
// speed into a contact is taken away and shared by what can give way, so a body goes on along what blocks it
// and rubs against it; a flat body that comes onto an edge with its middle beyond it slides off, in place of
// turning; overlaps are pushed apart; contacts send OnCollisionEnter2D and OnCollisionExit2D; point effectors
// push the bodies inside them. No built-in gravity and no rotation dynamics.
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

        internal int moved;

        public void AddForce(Vector2 force) { velocity += force / mass * Physics2D.Fixed; }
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
        const double Margin = 0.02, Slop = 0.005, Friction = 1.0;
        /// <summary>The fixed time of one step, the engine's default, whatever the time speed.</summary>
        internal const float Fixed = 0.02f;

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

        static readonly List<int> near = new List<int>();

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

        static Rigidbody2D BodyOf(Collider2D col) { return col.gameObject.GetComponent<Rigidbody2D>(); }

        /// <summary>Two colliders that touch or may touch within the step: b is pushed out of a along (nx, ny).</summary>
        class Contact
        {
            public int a, b;
            public Rigidbody2D bodyA, bodyB;
            public double nx, ny, depth, wa, wb, pushed, rubbed;
            public bool tips, resting;
            public int bears;
        }

        static readonly List<Contact> found = new List<Contact>();
        static Dictionary<(int, int), (double, double)> last = new Dictionary<(int, int), (double, double)>();
        static int steps;

        /// <summary>One over the mass of a body that moves in this step; what does not move cannot give way.</summary>
        static double Give(Rigidbody2D body) { return body != null && body.moved == steps ? 1.0 / body.mass : 0.0; }

        internal static void Step(float dt)
        {
            steps++;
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
            foreach (Rigidbody2D body in bodies) body.moved = steps;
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

            Find(bodies, dt);
            // A new contact is told with the speeds the two came with.
            foreach (Contact c in found)
                if (c.depth + Approach(c) * dt > -Margin && contacts.TryAdd(Key(solid[c.a], solid[c.b]), (solid[c.a], solid[c.b])))
                    Tell("OnCollisionEnter2D", solid[c.a], solid[c.b]);
            // What held a resting contact in the last step holds it again first, so that a tall stack needs no more rounds to
            // stand; what stopped a body as it came is not handed on.
            foreach (Contact c in found)
            {
                c.resting = Math.Abs(Approach(c)) < 1;
                c.bears = Bears(c);
                if (last.TryGetValue(Key(solid[c.a], solid[c.b]), out var was))
                {
                    (c.pushed, c.rubbed) = was;
                    Kick(c, c.nx * c.pushed - c.ny * c.rubbed, c.ny * c.pushed + c.nx * c.rubbed, c.wa, c.wb);
                }
            }
            for (int i = 0; i < 10; i++)
                foreach (Contact c in found) Solve(c, dt, i == 9);
            last = found.Where(c => c.resting).ToDictionary(c => Key(solid[c.a], solid[c.b]), c => (c.pushed, c.rubbed));
            foreach (Rigidbody2D body in bodies)
            {
                body.transform.position += (Vector3)(body.velocity * dt);
                foreach (int slot in Own(body.gameObject)) Update(slot);
            }
            for (int i = 0; i < 4; i++) Separate();
            Contacts();
        }

        static List<int> Own(GameObject go)
        {
            var slots = new List<int>();
            foreach (Component c in go.components)
                if (c is Collider2D col && col.slot >= 0 && col.slot < solid.Length && ReferenceEquals(solid[col.slot], col)) slots.Add(col.slot);
            return slots;
        }

        /// <summary>The pairs a moving body touches or may reach in the step, each once.</summary>
        static void Find(List<Rigidbody2D> bodies, float dt)
        {
            found.Clear();
            var seen = new HashSet<(int, int)>();
            foreach (Rigidbody2D body in bodies)
            {
                // Two bodies closing on each other: the faster one covers at least half the gap.
                double reach = 2 * body.velocity.magnitude * dt + Margin;
                foreach (int mine in Own(body.gameObject))
                    foreach (int other in Around(mine, reach))
                    {
                        if (ReferenceEquals(owners[other], owners[mine]) || !Near(shapes[mine], shapes[other], reach + Margin)) continue;
                        double depth = Depth(shapes[other], shapes[mine], out double nx, out double ny);
                        if (depth < -reach || !seen.Add(mine < other ? (mine, other) : (other, mine))) continue;
                        Rigidbody2D bodyA = BodyOf(solid[other]);
                        found.Add(new Contact { a = other, b = mine, bodyA = bodyA, bodyB = body, nx = nx, ny = ny, depth = depth, wa = Give(bodyA), wb = Give(body) });
                    }
            }
            // From the ground up, so that what bears the rest is settled first.
            found.Sort((p, q) => Low(p).CompareTo(Low(q)));
            Tip();
        }

        /// <summary>Where a shape spans along a line: its middle and half its width.</summary>
        static (double, double) Span(Shape s, double tx, double ty)
        {
            return (s.x * tx + s.y * ty, s.hx * Math.Abs(s.c * tx + s.s * ty) + s.hy * Math.Abs(-s.s * tx + s.c * ty));
        }

        static bool Flat(Shape s, Contact c) { return Math.Max(Math.Abs(c.nx * s.c + c.ny * s.s), Math.Abs(-c.nx * s.s + c.ny * s.c)) > 0.94; }

        /// <summary>A body that comes onto its supports with its middle beyond all of them would turn off the edge in the
        /// engine: here those contacts push it off that edge, from the edge towards its middle, and do not hold it by rubbing.
        /// What rests, and what leans on a corner as cards do, stands.</summary>
        static void Tip()
        {
            var bearing = new Dictionary<Rigidbody2D, List<(Contact c, double lo, double hi)>>();
            foreach (Contact c in found)
            {
                int bears = Bears(c);
                Rigidbody2D body = bears > 0 ? c.bodyB : c.bodyA;
                if (bears == 0 || shapes[c.a].circle || shapes[c.b].circle || body == null || body.moved != steps) continue;
                Shape mine = shapes[bears > 0 ? c.b : c.a], other = shapes[bears > 0 ? c.a : c.b];
                double ux = mine.x, uy = mine.y + 250, u = Math.Sqrt(ux * ux + uy * uy);
                var (om, oh) = Span(other, -uy / u, ux / u);
                var (mm, mh) = Span(mine, -uy / u, ux / u);
                if (!bearing.TryGetValue(body, out var list)) bearing[body] = list = new List<(Contact, double, double)>();
                list.Add((c, Math.Max(om - oh, mm - mh), Math.Min(om + oh, mm + mh)));
            }
            foreach (var pair in bearing)
            {
                Contact first = pair.Value[0].c;
                Shape me = shapes[Bears(first) > 0 ? first.b : first.a];
                double ux = me.x, uy = me.y + 250, u = Math.Sqrt(ux * ux + uy * uy), tx = -uy / u, ty = ux / u;
                double middle = me.x * tx + me.y * ty, lo = pair.Value.Min(b => b.lo), hi = pair.Value.Max(b => b.hi);
                if (middle >= lo && middle <= hi || pair.Value.All(b => (VelocityOf(b.c.bodyB) - VelocityOf(b.c.bodyA)).magnitude < 0.5f)
                    || pair.Value.Any(b => !Flat(shapes[b.c.a], b.c) || !Flat(shapes[b.c.b], b.c))) continue;
                double off = middle - (middle > hi ? hi : lo), up = Span(me, ux / u, uy / u).Item2, d = Math.Sqrt(off * off + up * up);
                foreach (var (c, _, _) in pair.Value)
                {
                    int sign = Bears(c);
                    c.nx = sign * (ux / u * up + tx * off) / d;
                    c.ny = sign * (uy / u * up + ty * off) / d;
                    c.tips = true;
                }
            }
        }

        static double Low(Contact c)
        {
            double Height(Shape s) { return Math.Sqrt(s.x * s.x + (s.y + 250) * (s.y + 250)); }
            return Math.Min(shapes[c.a].Reach > 10 ? 0 : Height(shapes[c.a]), Height(shapes[c.b]));
        }

        static Vector2 VelocityOf(Rigidbody2D body) { return body == null ? Vector2.zero : body.velocity; }

        /// <summary>How fast b closes on a along the contact's normal.</summary>
        static double Approach(Contact c)
        {
            Vector2 v = VelocityOf(c.bodyB) - VelocityOf(c.bodyA);
            return -(v.x * c.nx + v.y * c.ny);
        }

        /// <summary>Which side of a contact bears the other: 1 where a bears b, -1 where b bears a, else 0.</summary>
        static int Bears(Contact c)
        {
            double ux = shapes[c.b].x, uy = shapes[c.b].y + 250, up = (c.nx * ux + c.ny * uy) / Math.Sqrt(ux * ux + uy * uy);
            return up > 0.7 ? 1 : up < -0.7 ? -1 : 0;
        }

        /// <summary>Takes away the speed into the contact beyond the gap, shared by what can give way, and rubs along it.
        /// In the last round what bears gives no way to what it bears, so that a heavy body does not sink into light ones,
        /// unless it rises into it: then the two share the push, and a blast at the foot of a stack does not throw it all.</summary>
        static void Solve(Contact c, float dt, bool last)
        {
            Vector2 bearing = c.bears > 0 ? VelocityOf(c.bodyA) : VelocityOf(c.bodyB);
            bool holds = last && c.bears * (bearing.x * c.nx + bearing.y * c.ny) < 1;
            double wa = holds && c.bears > 0 ? 0 : c.wa, wb = holds && c.bears < 0 ? 0 : c.wb, w = wa + wb;
            if (w == 0) return;
            double allowed = Math.Max(-c.depth, 0) / dt, push = Math.Max(0, c.pushed + (Approach(c) - allowed) / w);
            Kick(c, c.nx * (push - c.pushed), c.ny * (push - c.pushed), wa, wb);
            c.pushed = push;
            Vector2 v = VelocityOf(c.bodyB) - VelocityOf(c.bodyA);
            double slide = -v.x * c.ny + v.y * c.nx, limit = c.tips ? 0 : Friction * c.pushed, rub = Math.Clamp(c.rubbed - slide / w, -limit, limit);
            Kick(c, -c.ny * (rub - c.rubbed), c.nx * (rub - c.rubbed), wa, wb);
            c.rubbed = rub;
        }

        static void Kick(Contact c, double x, double y, double wa, double wb)
        {
            if (wa > 0) c.bodyA.velocity -= new Vector2((float)(x * wa), (float)(y * wa));
            if (wb > 0) c.bodyB.velocity += new Vector2((float)(x * wb), (float)(y * wb));
        }

        /// <summary>Overlaps left over are pushed apart a part at a time, the lighter giving more; speeds stay.</summary>
        static void Separate()
        {
            foreach (Contact c in found)
            {
                double w = c.wa + c.wb, depth = Depth(shapes[c.a], shapes[c.b], out double nx, out double ny) - Slop;
                if (w == 0 || depth <= 0) continue;
                double part = Math.Min(0.5 * depth, 0.2) / w;
                if (c.wa > 0) Shift(c.bodyA, -nx * part * c.wa, -ny * part * c.wa);
                if (c.wb > 0) Shift(c.bodyB, nx * part * c.wb, ny * part * c.wb);
            }
        }

        static void Shift(Rigidbody2D body, double x, double y)
        {
            body.transform.position += new Vector3((float)x, (float)y, 0f);
            foreach (int slot in Own(body.gameObject)) Update(slot);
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
