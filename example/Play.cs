// The engine's part of a running game, done by the start: it steps frames, delivers a player's input
// (NGUI button clicks, swipes, tilt) and, in place of the physics engine, the triggers the runner
// meets: road triggers as the runner's colliders enter them, and named props ("touch NAME").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Diagnostics;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Play drives a booted game one line of input at a time. Each input method steps frames
    /// through Frame, and Frame runs Triggers before the engine, so enter and exit messages reach
    /// the scripts before that frame's update. State reads back what the game shows; Program prints
    /// it after each line.
    /// </summary>
    public class Play
    {
        /// <summary>
        /// This is the fixed step handed to Engine.Step on every frame. Wait and Boot count time in
        /// these steps, so a second of game time is about 30 frames whatever the real frame length.
        /// </summary>
        public const float Dt = 1f / 30f;
        /// <summary>
        /// Holds the (runner collider, trigger box) pairs that overlapped at the last Triggers
        /// call, with the runner's collider as Key and the box as Value. Comparing this set with
        /// the current overlaps means an enter message goes only to new pairs and an exit only to
        /// pairs that have ended.
        /// </summary>
        readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        /// <summary>
        /// Holds the text after the "FinishRequest respString: " prefix in the latest such log
        /// line, and stays "-" until one arrives. State prints it last.
        /// </summary>
        public string LastServerReply = "-";
        /// <summary>Real milliseconds each frame takes at least, so the server's replies come in as the game runs.</summary>
        public int FrameMilliseconds;

        /// <summary>
        /// Registers the log callback once, for the life of this object; the game's log is the only
        /// way this class hears about server traffic.
        /// </summary>
        public Play()
        {
            // Every log message passes through here. "URi = " counts a request as sent, and a
            // reply, an exception line or "timed out" counts one as done. If a completion arrives
            // with no counted start, the count is clamped back to 0 so that a later request still
            // makes Settle wait.
            Application.RegisterLogCallback((message, stack, type) =>
            {
                const string reply = "FinishRequest respString: ";
                // Keeps everything after the prefix; for example, "FinishRequest respString: ok"
                // stores "ok".
                if (message.StartsWith(reply)) LastServerReply = message.Substring(reply.Length);
                // The game's log tells when a request goes out and when its answer (or failure) is back.
                if (message.StartsWith("URi = ")) Interlocked.Increment(ref inFlight);
                else if ((message.StartsWith(reply) || message.Contains(" Exception raised: ") || message == "timed out") && Interlocked.Decrement(ref inFlight) < 0)
                    Interlocked.Exchange(ref inFlight, 0);
            });
        }

        /// <summary>
        /// Counts requests that have logged their start but not yet their answer or failure. The
        /// log callback changes it with Interlocked, and Settle reads it.
        /// </summary>
        int inFlight;

        /// <summary>
        /// While the game waits on the server, the start waits in real time (at most 10 seconds) without
        /// stepping the game, so every line runs the same frames whatever the server's speed; the answer
        /// reaches the game on the next line's first frame.
        /// </summary>
        void Settle()
        {
            // The stopwatch limits the wait to 10 seconds of real time, so a request that never
            // answers still lets the next line run. With FrameMilliseconds at 0 the loop condition
            // fails at once, and no waiting happens.
            Stopwatch clock = Stopwatch.StartNew();
            while (FrameMilliseconds > 0 && inFlight > 0 && clock.Elapsed < TimeSpan.FromSeconds(10)) Thread.Sleep(FrameMilliseconds);
        }

        /// <summary>Steps frames until the title page shows, then wires the loaded pages' buttons.</summary>
        public bool Boot(float maxSeconds = 30f)
        {
            // t advances by Dt, so the default 30 seconds allows roughly 900 frames before Boot
            // gives up and returns false.
            for (float t = 0; t < maxSeconds; t += Dt)
            {
                Frame();
                // The title page is index 10 of g_arrayPages, which is PanelTitle in Scene.Pages.
                // Boot checks that it is active only after LoadUI reports the load as finished.
                if (LoadUI.Instance != null && LoadUI.Instance.LoadFnished && UICommon.instance.g_arrayPages[10].activeInHierarchy)
                {
                    // Buttons can only be wired here, because WireButtons needs UICommon.instance
                    // and the pages loaded from Resources; earlier they do not exist.
                    Scene.WireButtons();
                    // Runs about a second of frames after wiring, so the first State and the first
                    // input line come after the title page's own start-up frames.
                    Wait(1f);
                    return true;
                }
            }
            return false;
        }

        /// <summary>One frame: the physics' triggers, then the engine's frame.</summary>
        public void Frame()
        {
            // Triggers must run before Engine.Step, so collisions found in the positions left by
            // the previous frame are delivered before this frame's scripts move anything.
            Triggers();
            Engine.Step(1, Dt);
            // Sleeps only when FrameMilliseconds is positive; at 0 the frames run as fast as the
            // machine allows.
            if (FrameMilliseconds > 0) System.Threading.Thread.Sleep(FrameMilliseconds);
        }

        public void Wait(float seconds)
        {
            // The number of frames is seconds divided by Dt, rounded up. A zero or negative value
            // runs no frames.
            for (float t = 0; t < seconds; t += Dt) Frame();
        }

        /// <summary>Carries out one line of input; answers what went wrong, or null.</summary>
        public string Do(string line)
        {
            // Settle comes after the command, so a request the input started has its answer logged
            // before the next line is read.
            string answer = Command(line);
            Settle();
            return answer;
        }

        string Command(string line)
        {
            // Splits the line into at most two parts: the command word and the rest. For example,
            // "tap onSelect Character2" gives "tap" and "onSelect Character2".
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            // A blank line is not an error and returns null without stepping a frame.
            if (words.Length == 0) return null;
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "tap": return Tap(arg);
                case "swipe": return Swipe(arg);
                case "tilt":
                    // Only the x axis of the tilt is set. The number is parsed with the invariant
                    // culture, so "0.5" reads the same in any locale.
                    Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0);
                    // One frame lets the game read the new acceleration. The value then stays in
                    // Input until the next tilt.
                    Frame();
                    return null;
                case "touch": return Touch(arg);
                case "type": return Type(arg);
                case "drag":
                    {
                        // Expects exactly "NAME X". For example, "SliderSound 500" gives the bar
                        // name SliderSound and a target of 500 pixels.
                        string[] a = arg.Split(' ');
                        float x;
                        // A wrong word count or an unreadable number returns the usage text, and
                        // no frame is stepped.
                        if (a.Length != 2 || !float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) return "drag NAME X";
                        return Drag(a[0], x);
                    }
                case "wait":
                    Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                    return null;
                default:
                    // Any other first word returns this usage text without stepping a frame.
                    return "unknown input; use: tap NAME | swipe up|down|left|right | tilt X | touch NAME | type TEXT | drag NAME X | wait SECONDS";
            }
        }

        /// <summary>
        /// A click on the shown button whose handler is name, as NGUI delivers it. "NAME OBJECT" picks
        /// among buttons of one handler the one aimed at that object (e.g. "onSelect Character2").
        /// </summary>
        public string Tap(string name)
        {
            // Separates the handler from an optional target object name. For example, "onSelect
            // Character2" gives handler onSelect and target Character2.
            string[] words = name.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            // A null target means any button with that handler will do.
            string on = words.Length > 1 ? words[1].Trim() : null;
            if (words.Length > 0) name = words[0];
            // The first matching button that FindObjectsOfType returns is the one clicked; later
            // matches are ignored.
            foreach (UIButtonMessage b in UnityEngine.Object.FindObjectsOfType(typeof(UIButtonMessage)))
                if (b.functionName == name && (on == null || (b.target != null && b.target.name == on)))
                {
                    // OnClick goes to the button's own object, where its UIButtonMessage forwards
                    // functionName to its target. With DontRequireReceiver, no error is raised if
                    // nothing answers.
                    b.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    Frame();
                    return null;
                }
            // A miss still steps a frame, so the game advances the same way whether the button was
            // there or not.
            Frame();
            return "no button " + name + (on == null ? "" : " for " + on) + " is shown";
        }

        /// <summary>Text typed into the shown text field.</summary>
        public string Type(string text)
        {
            // FindObjectOfType returns the first active UIInput it finds. The scene gives the
            // login panel's InputName one.
            UIInput input = (UIInput)UnityEngine.Object.FindObjectOfType(typeof(UIInput));
            if (input == null) return "no text field is shown";
            // The whole text is set at once; no per-key input is simulated.
            input.text = text;
            Frame();
            return null;
        }

        /// <summary>
        /// A drag on the shown bar of that name: the pointer goes down on its handle, moves to x (screen
        /// pixels) over a few frames and lifts, as NGUI hands the press and release to the bar.
        /// </summary>
        public string Drag(string name, float x)
        {
            // Bars are matched by their GameObject's name, such as SliderSound or SliderMusic from
            // Scene.SoundSlider.
            foreach (UIaProgessBar bar in UnityEngine.Object.FindObjectsOfType(typeof(UIaProgessBar)))
                if (bar.name == name)
                {
                    // The handle's local x is taken as a pixel offset from the screen's centre.
                    // For example, an 800-pixel screen with the handle at -100 starts the drag at
                    // x 300.
                    float from = Screen.width / 2f + (bar.pHandler != null ? bar.pHandler.transform.localPosition.x : 0f);
                    Input.mousePosition = new Vector3(from, Screen.height / 2f, 0);
                    // buttonClick is the press. The pointer is already at the handle, so the bar
                    // reads its starting point there.
                    bar.gameObject.SendMessage("buttonClick");
                    // Moves in six equal steps, one frame each. From 300 to 600 the pointer passes
                    // 350, 400, 450, 500, 550 and lands exactly on 600.
                    for (int i = 1; i <= 6; i++)
                    {
                        Input.mousePosition = new Vector3(from + (x - from) * i / 6f, Screen.height / 2f, 0);
                        Frame();
                    }
                    // onMouseRelease ends the drag, and the frame after it lets the bar report its
                    // final value.
                    bar.gameObject.SendMessage("onMouseRelease");
                    Frame();
                    return null;
                }
            Frame();
            return "no bar " + name + " is shown";
        }

        public string Swipe(string direction)
        {
            // Every swipe starts at the screen's centre and travels 200 pixels in the chosen
            // direction.
            Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f), by;
            switch (direction)
            {
                case "up": by = new Vector2(0, 200); break;
                case "down": by = new Vector2(0, -200); break;
                case "left": by = new Vector2(-200, 0); break;
                case "right": by = new Vector2(200, 0); break;
                // An unknown direction returns the usage text before any touch is set or any frame
                // is stepped.
                default: return "swipe up, down, left or right";
            }
            // The swipe lasts two frames: a Began touch at the start, then an Ended touch 200
            // pixels away. The game compares the two positions.
            Input.touches = new[] { new UnityEngine.Touch { phase = TouchPhase.Began, position = from, tapCount = 1 } };
            Frame();
            Input.touches = new[] { new UnityEngine.Touch { phase = TouchPhase.Ended, position = from + by, tapCount = 1 } };
            Frame();
            // Clears the touches so later frames see no finger on the screen.
            Input.touches = new UnityEngine.Touch[0];
            return null;
        }

        /// <summary>The runner meets a prop: the physics' triggers (enter, then exit) between it and each of the runner's colliders.</summary>
        public string Touch(string name)
        {
            // NewProp places the prop 1000 units below the road, so Triggers never finds it
            // overlapping the runner; only the messages sent by hand here reach it.
            GameObject prop = Scene.NewProp(name);
            // An unknown name returns the list of valid names.
            if (prop == null) return "no prop " + name + "; props: " + string.Join(", ", Scene.PropNames);
            // One frame lets the new prop's scripts run their first frame before anything touches
            // them.
            Frame();
            // This is the unit trigger box that NewProp added.
            Collider trigger = prop.GetComponent<Collider>();
            // Makes one pair per solid runner collider. Before the game has loaded there are none,
            // and then no messages are sent.
            List<KeyValuePair<Collider, Collider>> pairs = RunnerColliders().ConvertAll(body => new KeyValuePair<Collider, Collider>(body, trigger));
            foreach (KeyValuePair<Collider, Collider> pair in pairs) Send("OnTriggerEnter", pair);
            // A frame passes between enter and exit, as it would while the runner moves through
            // the prop.
            Frame();
            // The runner passes through and out of it, as Triggers sends the exit (a prop that took itself away gets none).
            foreach (KeyValuePair<Collider, Collider> pair in pairs)
                if (pair.Key && pair.Value) Send("OnTriggerExit", pair);
            // The prop is destroyed after its exit messages, so each touch uses a fresh one.
            UnityEngine.Object.Destroy(prop);
            return null;
        }

        /// <summary>
        /// Lists the runner's solid colliders, which are the bodies that meet the road's triggers.
        /// </summary>
        static List<Collider> RunnerColliders()
        {
            List<Collider> r = new List<Collider>();
            // Before the main prefab has loaded there is no PlayerManager, and the result is an
            // empty list.
            if (PlayerManager.Instance == null) return r;
            // GetComponentsInChildren without includeInactive skips inactive children, so a
            // collider such as the magnet's only counts while its object is active.
            foreach (Collider c in PlayerManager.Instance.GetComponentsInChildren<Collider>())
                if (!c.isTrigger) r.Add(c);
            return r;
        }

        /// <summary>Enter and exit messages between the runner's colliders and the trigger boxes they overlap.</summary>
        void Triggers()
        {
            // The runner's colliders are read again each frame, so colliders that are switched on
            // or off are picked up right away.
            List<Collider> bodies = RunnerColliders();
            // With no runner, Triggers returns before touching the set, and the pairs from the
            // last call stay as they were.
            if (bodies.Count == 0) return;
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            // Every BoxCollider in the scene is tested each frame. Only boxes are considered as
            // triggers.
            foreach (BoxCollider box in UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)))
            {
                // A box that gets disabled while the runner is inside drops out of the current
                // set, so it receives its exit on that frame.
                if (!box.isTrigger || !box.enabled) continue;
                foreach (Collider body in bodies)
                    if (Overlap(body, box)) now.Add(new KeyValuePair<Collider, Collider>(body, box));
            }
            // Enter messages go only to pairs that were not in the set last frame.
            foreach (KeyValuePair<Collider, Collider> pair in now)
                if (!touching.Contains(pair)) Send("OnTriggerEnter", pair);
            // Exit messages go to pairs that have ended. A pair is skipped if either collider has
            // been destroyed, because a destroyed Object tests false.
            foreach (KeyValuePair<Collider, Collider> pair in touching)
                if (!now.Contains(pair) && pair.Key && pair.Value) Send("OnTriggerExit", pair);
            // The current overlaps replace the stored ones, ready for the next frame's comparison.
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>Whether the body's box, seen from the trigger, meets the trigger's box.</summary>
        static bool Overlap(Collider body, BoxCollider trigger)
        {
            // A body without a BoxCollider, such as a CharacterController, is treated as a 0.3 by
            // 1 by 0.3 box that stands on its origin (from y 0 to 1).
            BoxCollider bodyBox = body as BoxCollider;
            Vector3 center = bodyBox != null ? bodyBox.center : new Vector3(0, 0.5f, 0);
            Vector3 size = bodyBox != null ? bodyBox.size : new Vector3(0.3f, 1f, 0.3f);
            // min starts at the largest float and max at the smallest, so the first corner sets
            // both.
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                // Bits 0, 1 and 2 of i choose -0.5 or +0.5 on x, y and z, giving all eight
                // corners. For example, i = 5 (binary 101) gives (+0.5, -0.5, +0.5) times size,
                // plus center.
                Vector3 corner = center + Vector3.Scale(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f), size);
                // Each corner goes from the body's local space to world space, then into the
                // trigger's local space. Subtracting the trigger's center places the trigger box
                // around the origin.
                Vector3 p = trigger.transform.InverseTransformPoint(body.transform.TransformPoint(corner)) - trigger.center;
                // The min and max of the moved corners form an axis-aligned box in the trigger's
                // space. When the body is rotated, that box is larger than the body itself.
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            // h is the trigger's half size. For example, a 3-wide trigger gives h.x = 1.5.
            Vector3 h = trigger.size * 0.5f;
            // The boxes overlap when they meet on all three axes, and touching faces count. For
            // example, a body spanning x 1.4 to 1.7 meets a trigger reaching 1.5, because 1.4 <=
            // 1.5.
            return min.x <= h.x && max.x >= -h.x && min.y <= h.y && max.y >= -h.y && min.z <= h.z && max.z >= -h.z;
        }

        /// <summary>
        /// Sends the message to the trigger's object first, with the runner's collider as the
        /// argument. Then, if that collider still exists, it sends the message to the runner's
        /// object with the trigger as the argument.
        /// </summary>
        static void Send(string message, KeyValuePair<Collider, Collider> pair)
        {
            pair.Value.gameObject.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
            if (pair.Key) pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// Returns the label's text, or "" when the transform or the label is missing, so a missing
        /// UI part prints empty instead of failing.
        /// </summary>
        static string Text(Transform t)
        {
            UILabel label = t == null ? null : t.GetComponent<UILabel>();
            return label == null ? "" : label.text;
        }

        /// <summary>The figures on the not-enough popup, the store, the profile and the chest page, when shown.</summary>
        static void Pages(StringBuilder s, GameObject[] pages)
        {
            // Index 2 is PanelNotEnough in Scene.Pages. Only its title is shown.
            if (pages[2].activeInHierarchy)
                s.Append(" notice=\"").Append(Text(pages[2].transform.Find("Panel/Anchor/Offset/PanelNotEnough/LabelTittle"))).Append('"');
            // Index 8 is the store page.
            if (pages[8].activeInHierarchy)
            {
                PanelStoreTabs store = pages[8].GetComponent<PanelStoreTabs>();
                s.Append(" items=[");
                // Strips the fixed words, so "YOU HAVE 3 ITEMS" prints as 3.
                foreach (GameObject label in store.PowerUpNumLabel) s.Append(Text(label.transform).Replace("YOU HAVE ", "").Replace(" ITEMS", "")).Append(' ');
                s.Append("] upgrade prices=[");
                // Prints each upgrade's price label from its UIaStageProcessBar, in AbilityNumCell
                // order.
                foreach (GameObject cell in store.AbilityNumCell) s.Append(Text(cell.GetComponent<UIaStageProcessBar>().priceLabel.transform)).Append(' ');
                s.Append("]");
            }
            // Index 5 is the profile page.
            if (pages[5].activeInHierarchy)
            {
                PanelProfile profile = pages[5].GetComponent<PanelProfile>();
                Transform unlock = pages[5].transform.Find("Panel/PanelBody/PanelChar/PanelShow/PanelUnlock/Button");
                s.Append(" character=\"").Append(Text(profile.CharacterName.transform)).Append("\" button=").Append(Text(unlock.Find("LabelUnlock")));
                // The price only prints while its label is active; otherwise only the unlock
                // button's own label shows.
                if (unlock.Find("LabelPrice").gameObject.activeSelf) s.Append(' ').Append(Text(unlock.Find("LabelPrice")));
                s.Append(" stats=[");
                foreach (GameObject label in profile.StatisticsLabel) s.Append(Text(label.transform)).Append(' ');
                // Only the current week's board is read. The player's own row comes first, then
                // every grid row whose name is not empty.
                Transform weekly = pages[5].transform.Find("Panel/PanelBody/PanelRank/PanelContentWeeklyCur");
                s.Append("] week=[me ").Append(Text(weekly.Find("PanelMe/LabelName"))).Append(':').Append(Text(weekly.Find("PanelMe/LabelScore")));
                foreach (Transform row in weekly.Find("PanelWeeklyRank/Grid"))
                    if (Text(row.Find("LabelName")) != "") s.Append(", ").Append(Text(row.Find("LabelName"))).Append(':').Append(Text(row.Find("LabelScore")));
                s.Append("]");
            }
            // Index 11 is the chest page.
            if (pages[11].activeInHierarchy)
            {
                Transform dialog = pages[11].transform.Find("Panel/Anchor/Offset/PanelDialog");
                // The key count prints whenever the chest page shows. The chest count, the open
                // cost and whether it is paid in hearts or keys print only while the dialog is
                // active.
                s.Append(" keys=").Append(PlayerUtilityData.PlayerUtilityChestKeyNum);
                if (dialog.gameObject.activeSelf)
                    s.Append(" chests=").Append(Text(dialog.Find("LabelNum"))).Append(" open=").Append(Text(dialog.Find("ButtonOpen/LabelNum")))
                        .Append(dialog.Find("ButtonOpen/SpriteHeart").gameObject.activeSelf ? " hearts" : " keys");
                // Each item's position in Items is read as a ChestType value, so the item at index
                // i prints as (ChestType)i.
                GameObject[] items = pages[11].GetComponent<PanelChest>().Items;
                if (pages[11].transform.Find("Panel/Anchor/Offset/PanelWon").gameObject.activeSelf)
                {
                    s.Append(" won=[");
                    // Only the active rewards are listed, each with its count label.
                    for (int i = 0; i < items.Length; i++)
                        if (items[i].activeSelf) s.Append((ChestType)i).Append(" x").Append(Text(items[i].transform.Find("PanelText/LabelNum"))).Append(' ');
                    s.Append("]");
                }
            }
        }

        /// <summary>What a player sees: the page shown and the figures on it.</summary>
        public string State()
        {
            // State builds one line of "name=value" fields. Most fields appear only when the game
            // shows them.
            StringBuilder s = new StringBuilder();
            List<string> pages = new List<string>();
            // Collects the names of the active pages in g_arrayPages, in array order.
            if (UICommon.instance != null)
                foreach (GameObject page in UICommon.instance.g_arrayPages)
                    if (page != null && page.activeInHierarchy) pages.Add(page.name);
            // The popups outside g_arrayPages are looked up by name under UICommon and appended
            // after the pages.
            if (UICommon.instance != null)
                foreach (string popup in new[] { "PanelSaveMe", "PanelLogin", "PanelChestInfo", "PanelProfilePrize", "PanelDebug" })
                {
                    Transform t = UICommon.instance.transform.Find(popup);
                    if (t != null && t.gameObject.activeInHierarchy) pages.Add(popup);
                }
            // Joins the pages with "+" (for example, page=PanelMainGame+PanelSaveMe), or prints
            // "-" when nothing shows.
            s.Append("page=").Append(pages.Count == 0 ? "-" : string.Join("+", pages));
            s.Append(" state=").Append(GameStates.state);
            s.Append(" score=").Append(PlayerStats.currentScore);
            s.Append(" coins=").Append(PlayerStats.currentCoins).Append(" (total ").Append(PlayerStats.totalCoins).Append(")");
            s.Append(" distance=").Append(PlayerStats.currentDistance);
            s.Append(" hearts=").Append(PlayerStats.healthKit);
            // The time scale prints only when it is not 1. A paused game shows timeScale=0.
            if (Time.timeScale != 1f) s.Append(" timeScale=").Append(Time.timeScale.ToString("0.##", CultureInfo.InvariantCulture));
            if (QuestData.instance != null)
            {
                List<string> q = new List<string>();
                // A negative entry in iCurIndex is an empty slot. Every other entry prints as the
                // quest's text, a colon and its progress.
                foreach (int i in QuestData.instance.iCurIndex)
                    if (i >= 0) q.Add(QuestData.instance.szAllQuests[i] + ":" + QuestData.instance.iAllQuests[i]);
                s.Append(" quests=[").Append(string.Join(", ", q)).Append("]");
            }
            if (ToturialMgr.IsInToturial) s.Append(" tutorial=").Append(ToturialMgr.mCurrStep);
            // Index 7 is the settings page. The two volumes print only while it shows and the
            // sound source exists.
            if (UICommon.instance != null && UICommon.instance.g_arrayPages[7].activeInHierarchy && SoundEffects.asSound1 != null)
                s.Append(" sound=").Append(SoundEffects.asSound1.volume.ToString("0.##", CultureInfo.InvariantCulture))
                    .Append(" music=").Append(SoundEffects.asMusicSlow.volume.ToString("0.##", CultureInfo.InvariantCulture));
            List<string> notices = new List<string>();
            // The two banner labels are found by their names, LabelDis and LabelLevel, which Scene
            // gives them; their current text is listed.
            foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
                if (label.name == "LabelDis" || label.name == "LabelLevel") notices.Add(label.text);
            // The tilt and swap banners have no text, so their names are listed while
            // GameObject.Find finds them active.
            foreach (string n in new[] { "TiltNotify", "SwapNotify" })
                if (GameObject.Find(n) != null) notices.Add(n);
            if (notices.Count > 0) s.Append(" notice=[").Append(string.Join(", ", notices)).Append("]");
            if (GUI.Drawn.Count > 0) s.Append(" overlay=[").Append(string.Join(", ", GUI.Drawn)).Append("]");
            // During the lava stretch, prints the current character's local x to one decimal, so
            // lane hops can be followed.
            if (PlayerManager.Instance != null && PlayerManager.Instance.mcellmgr.LavaSenceEnabled)
                s.Append(" lava lane x=").Append(PlayerManager.Instance.CurrentPlayerinfo.transform.localPosition.x.ToString("0.0", CultureInfo.InvariantCulture));
            if (PrizeAward.hasPrize) s.Append(" prize badge");
            // Index 3 is the post page.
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
            // The figures of the other shown pages come after the common fields.
            if (UICommon.instance != null) Pages(s, UICommon.instance.g_arrayPages);
            // The server reply always comes last, and prints "-" until one has arrived.
            s.Append(" server=").Append(LastServerReply);
            return s.ToString();
        }
    }
}
