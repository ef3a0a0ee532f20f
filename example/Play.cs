// The engine's part of a running game, done by the start: it steps frames, delivers a player's input
// (NGUI button clicks, swipes, tilt) and, in place of the physics engine, the triggers the runner
// meets: road triggers as the runner's colliders enter them, and named props ("touch NAME").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Example
{
    public class Play
    {
        public const float Dt = 1f / 30f;
        readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        public string LastServerReply = "-";
        /// <summary>Real milliseconds each frame takes at least, so the server's replies come in as the game runs.</summary>
        public int FrameMilliseconds;

        public Play()
        {
            Application.RegisterLogCallback((message, stack, type) =>
            {
                const string reply = "FinishRequest respString: ";
                if (message.StartsWith(reply)) LastServerReply = message.Substring(reply.Length);
            });
        }

        /// <summary>Steps frames until the title page shows, then wires the loaded pages' buttons.</summary>
        public bool Boot(float maxSeconds = 30f)
        {
            for (float t = 0; t < maxSeconds; t += Dt)
            {
                Frame();
                if (LoadUI.Instance != null && LoadUI.Instance.LoadFnished && UICommon.instance.g_arrayPages[10].activeInHierarchy)
                {
                    Scene.WireButtons();
                    Wait(1f);
                    return true;
                }
            }
            return false;
        }

        /// <summary>One frame: the physics' triggers, then the engine's frame.</summary>
        public void Frame()
        {
            Triggers();
            Engine.Step(1, Dt);
            if (FrameMilliseconds > 0) System.Threading.Thread.Sleep(FrameMilliseconds);
        }

        public void Wait(float seconds)
        {
            for (float t = 0; t < seconds; t += Dt) Frame();
        }

        /// <summary>Carries out one line of input; answers what went wrong, or null.</summary>
        public string Do(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return null;
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "tap": return Tap(arg);
                case "swipe": return Swipe(arg);
                case "tilt":
                    Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0);
                    Frame();
                    return null;
                case "touch": return Touch(arg);
                case "type": return Type(arg);
                case "wait":
                    Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                    return null;
                default:
                    return "unknown input; use: tap NAME | swipe up|down|left|right | tilt X | touch NAME | type TEXT | wait SECONDS";
            }
        }

        /// <summary>A click on the shown button whose handler is name, as NGUI delivers it.</summary>
        public string Tap(string name)
        {
            foreach (UIButtonMessage b in UnityEngine.Object.FindObjectsOfType(typeof(UIButtonMessage)))
                if (b.functionName == name)
                {
                    b.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    Frame();
                    return null;
                }
            Frame();
            return "no button " + name + " is shown";
        }

        /// <summary>Text typed into the shown text field.</summary>
        public string Type(string text)
        {
            UIInput input = (UIInput)UnityEngine.Object.FindObjectOfType(typeof(UIInput));
            if (input == null) return "no text field is shown";
            input.text = text;
            Frame();
            return null;
        }

        public string Swipe(string direction)
        {
            Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f), by;
            switch (direction)
            {
                case "up": by = new Vector2(0, 200); break;
                case "down": by = new Vector2(0, -200); break;
                case "left": by = new Vector2(-200, 0); break;
                case "right": by = new Vector2(200, 0); break;
                default: return "swipe up, down, left or right";
            }
            Input.touches = new[] { new UnityEngine.Touch { phase = TouchPhase.Began, position = from, tapCount = 1 } };
            Frame();
            Input.touches = new[] { new UnityEngine.Touch { phase = TouchPhase.Ended, position = from + by, tapCount = 1 } };
            Frame();
            Input.touches = new UnityEngine.Touch[0];
            return null;
        }

        /// <summary>The runner meets a prop: the physics' trigger between it and each of the runner's colliders.</summary>
        public string Touch(string name)
        {
            GameObject prop = Scene.NewProp(name);
            if (prop == null) return "no prop " + name + "; props: " + string.Join(", ", Scene.PropNames);
            Frame();
            Collider trigger = prop.GetComponent<Collider>();
            foreach (Collider body in RunnerColliders())
            {
                prop.SendMessage("OnTriggerEnter", body, SendMessageOptions.DontRequireReceiver);
                body.gameObject.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
            }
            Frame();
            UnityEngine.Object.Destroy(prop);
            return null;
        }

        static List<Collider> RunnerColliders()
        {
            List<Collider> r = new List<Collider>();
            if (PlayerManager.Instance == null) return r;
            foreach (Collider c in PlayerManager.Instance.GetComponentsInChildren<Collider>())
                if (!c.isTrigger) r.Add(c);
            return r;
        }

        /// <summary>Enter and exit messages between the runner's colliders and the trigger boxes they overlap.</summary>
        void Triggers()
        {
            List<Collider> bodies = RunnerColliders();
            if (bodies.Count == 0) return;
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (BoxCollider box in UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)))
            {
                if (!box.isTrigger || !box.enabled) continue;
                foreach (Collider body in bodies)
                    if (Overlap(body, box)) now.Add(new KeyValuePair<Collider, Collider>(body, box));
            }
            foreach (KeyValuePair<Collider, Collider> pair in now)
                if (!touching.Contains(pair)) Send("OnTriggerEnter", pair);
            foreach (KeyValuePair<Collider, Collider> pair in touching)
                if (!now.Contains(pair) && pair.Key && pair.Value) Send("OnTriggerExit", pair);
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>Whether the body's box, seen from the trigger, meets the trigger's box.</summary>
        static bool Overlap(Collider body, BoxCollider trigger)
        {
            BoxCollider bodyBox = body as BoxCollider;
            Vector3 center = bodyBox != null ? bodyBox.center : new Vector3(0, 0.5f, 0);
            Vector3 size = bodyBox != null ? bodyBox.size : new Vector3(0.3f, 1f, 0.3f);
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f), size);
                Vector3 p = trigger.transform.InverseTransformPoint(body.transform.TransformPoint(corner)) - trigger.center;
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            Vector3 h = trigger.size * 0.5f;
            return min.x <= h.x && max.x >= -h.x && min.y <= h.y && max.y >= -h.y && min.z <= h.z && max.z >= -h.z;
        }

        static void Send(string message, KeyValuePair<Collider, Collider> pair)
        {
            pair.Value.gameObject.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
            if (pair.Key) pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
        }

        static string Text(Transform t)
        {
            UILabel label = t == null ? null : t.GetComponent<UILabel>();
            return label == null ? "" : label.text;
        }

        /// <summary>What a player sees: the page shown and the figures on it.</summary>
        public string State()
        {
            StringBuilder s = new StringBuilder();
            List<string> pages = new List<string>();
            if (UICommon.instance != null)
                foreach (GameObject page in UICommon.instance.g_arrayPages)
                    if (page != null && page.activeInHierarchy) pages.Add(page.name);
            if (UICommon.instance != null)
                foreach (string popup in new[] { "PanelSaveMe", "PanelLogin", "PanelChestInfo", "PanelProfilePrize" })
                {
                    Transform t = UICommon.instance.transform.Find(popup);
                    if (t != null && t.gameObject.activeInHierarchy) pages.Add(popup);
                }
            s.Append("page=").Append(pages.Count == 0 ? "-" : string.Join("+", pages));
            s.Append(" state=").Append(GameStates.state);
            s.Append(" score=").Append(PlayerStats.currentScore);
            s.Append(" coins=").Append(PlayerStats.currentCoins).Append(" (total ").Append(PlayerStats.totalCoins).Append(")");
            s.Append(" distance=").Append(PlayerStats.currentDistance);
            s.Append(" hearts=").Append(PlayerStats.healthKit);
            if (QuestData.instance != null)
            {
                List<string> q = new List<string>();
                foreach (int i in QuestData.instance.iCurIndex)
                    if (i >= 0) q.Add(QuestData.instance.szAllQuests[i] + ":" + QuestData.instance.iAllQuests[i]);
                s.Append(" quests=[").Append(string.Join(", ", q)).Append("]");
            }
            if (ToturialMgr.IsInToturial) s.Append(" tutorial=").Append(ToturialMgr.mCurrStep);
            if (PlayerManager.Instance != null && PlayerManager.Instance.mcellmgr.LavaSenceEnabled)
                s.Append(" lava lane x=").Append(PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition.x.ToString("0.0", CultureInfo.InvariantCulture));
            if (PrizeAward.hasPrize) s.Append(" prize badge");
            if (UICommon.instance != null && UICommon.instance.g_arrayPages[3].activeInHierarchy)
            {
                // The post page: the run's figures and the board's rows, the player's own first.
                s.Append(" run=[");
                foreach (GameObject label in PanelPost.StatisticLabel) s.Append(Text(label.transform)).Append(' ');
                s.Append("] board=[");
                foreach (GameObject row in PanelPost.RankCell)
                    s.Append(Text(row.transform.Find("LabelName"))).Append(':').Append(Text(row.transform.Find("LabelScore"))).Append(' ');
                s.Append("]");
            }
            s.Append(" server=").Append(LastServerReply);
            return s.ToString();
        }
    }
}
