/*
 * Drives the game from outside, as a player at the device would. The constructor resets the engine
 * with a prefs file, optionally seeds the random generator, and creates the root that starts the
 * game's context. Do turns one typed line into running time, a focus change or a handler call
 * through Press. Screen reads the UI, the model and the scene back as text. Get and Screen resolve
 * models from the root's injection binder, so they see the same instances the commands change.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Root;
using Assets.Rafting3d.Scripts.Views;
using Assets.Rafting3d.Scripts.Views.Common;
using Assets.Rafting3d.Scripts.Views.LevelCreators;
using Assets.Rafting3d.Scripts.Views.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Rafting3d.Example
{
    /// <summary>The player's side of the device: starts the game, presses its buttons, taps, lets time run, reads the screen.</summary>
    public sealed class Player
    {
        public readonly GameObject Root;

        public Player(int? seed, string prefsFile)
        {
            Engine.Reset(prefsFile);
            // Seeding comes before the root is created, so every draw made while the context
            // starts already follows the seed.
            if (seed.HasValue)
                UnityEngine.Random.InitState(seed.Value);
            Root = new GameObject("Root");
            Root.AddComponent<GameRoot>();
            Engine.Step();
        }

        public T Get<T>()
        {
            return Root.GetComponent<GameRoot>().context.injectionBinder.GetInstance<T>();
        }

        /// <summary>Carries out one typed command; false when the player quits.</summary>
        public bool Do(string line)
        {
            // A missing argument reads as "0": "OnPlayClicked" presses index 0, and a bare "wait"
            // runs no time.
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var argument = words.Length > 1 ? words[1] : "0";
            float seconds;
            bool focus;
            int index;
            if (words.Length == 0)
                return true;
            if (words[0] == "quit")
                return false;
            // The invariant culture makes "wait 1.5" parse with a point in any locale. Wait
            // returns early, without the extra frame below.
            if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                Engine.Run(seconds);
                return true;
            }
            // A bad argument falls through the chain: "focus 1" fails bool.TryParse but passes
            // int.TryParse, and is kept from becoming a press only by the name check below, so it
            // prints the help. A tap goes to the tutorial's zone while a tutorial view exists,
            // else to the turn button.
            if (words[0] == "focus" && bool.TryParse(argument, out focus))
                Engine.Focus(focus);
            else if (words[0] == "tap")
                Press(Active<InGameTutorialView>() != null ? "OnZoneTapped" : "OnTurnClicked");
            else if (int.TryParse(argument, out index) && words[0] != "wait" && words[0] != "focus")
                Press(words[0], index);
            else
                Console.WriteLine("say a handler's name [n], tap, wait S, focus true|false or quit");
            // Every other handled line, including an unrecognised one, ends with exactly one
            // engine frame.
            Engine.Step();
            return true;
        }

        /// <summary>Calls the handler on the index-th active behaviour that has it, as its button would.</summary>
        public void Press(string handler, int index = 0)
        {
            // Targets are every behaviour under the root whose type has a public method of that
            // name, in hierarchy order, so "OnPointerClick 3" hits the fourth.
            var targets = Root.GetComponentsInChildren<MonoBehaviour>().Where(b => b.GetType().GetMethod(handler) != null).ToList();
            if (Root.GetComponentsInChildren<Transform>().Any(t => t.name == "Blocker"))
                Console.WriteLine("the screen is blocked for a moment");
            else if (index < 0 || index >= targets.Count)
                Console.WriteLine("nothing on the screen answers " + handler + (index != 0 ? " " + index : ""));
            else
            {
                var method = targets[index].GetType().GetMethod(handler);
                // Each parameter gets its declared default or null; for example, OnPointerClick
                // receives a null event. DoNotWrapExceptions lets a handler's exception surface as
                // itself rather than wrapped.
                method.Invoke(targets[index], BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : null).ToArray(), null);
            }
        }

        private T Active<T>()
        {
            // Gives null when no such component is under the root, which is how a tap tells
            // whether the tutorial is showing.
            return Root.GetComponentInChildren<T>();
        }

        public string Screen()
        {
            var model = Get<GameStateModelBase>();
            var ui = Root.GetComponentInChildren<UIManagerView>().transform;
            var boat = Active<BoatObstacleAnimationView>().transform;
            var text = new StringBuilder("--- screen ---\nUI:");
            // Only the UI manager's direct children whose own active flag is set are listed.
            foreach (Transform node in ui)
                if (node.gameObject.activeSelf)
                    text.Append(' ').Append(node.name);
            foreach (var t in ui.gameObject.GetComponentsInChildren<Text>())
                text.AppendFormat("\n  {0}: {1}", t.name, t.text);
            foreach (var i in ui.gameObject.GetComponentsInChildren<Image>().Where(i => i.sprite != null))
                text.AppendFormat("\n  [{0}: {1}]", i.name, i.sprite.name);
            foreach (var s in ui.gameObject.GetComponentsInChildren<Scrollbar>())
                text.AppendFormat("\n  [{0}: {1:0%}]", s.name, s.size);
            text.AppendFormat("\ngame: {0}  score {1}  best {2}  crystals {3}  sector {4}  boat x {5:0.00}  hero {6}",
                model.CurrentGameState.Value, model.CurrentScore.Value, model.BestScore.Value, model.CrystalsCount.Value,
                model.CurrentBoatSector.Value, boat.position.x,
                string.Join(",", boat.parent.Cast<Transform>().Where(t => t != boat).Select(t => t.name)));
            var background = Active<BackgroundView>().transform.Cast<Transform>().LastOrDefault();
            var fish = Active<FishGeneratorView>().transform.Cast<Transform>().Count();
            // With no score board the value is null, and AppendFormat prints nothing in its place.
            var board = Active<ScoreBoardView>().transform.Cast<Transform>().Select(b => " score board at " + b.position.z).FirstOrDefault();
            text.AppendFormat("\nscene: {0}  {1} fish{2}{3}", background == null ? "-" : background.name, fish, board,
                Active<StartBridgeView>() != null ? "  start bridge" : "");
            // Needs a child named Rows under the riff manager; First throws otherwise.
            var rows = Active<RiffManagerView>().transform.Cast<Transform>().First(t => t.name == "Rows").Cast<Transform>().ToList();
            text.AppendFormat("\nriver: {0} rows{1}, ahead:", rows.Count, rows.Count == 0 ? "" : " from " + rows.Min(r => r.position.z) + " to " + rows.Max(r => r.position.z));
            // Rows start from one unit behind the boat, nearest first, at most six.
            foreach (var row in rows.Where(r => r.position.z >= boat.position.z - 1).OrderBy(r => r.position.z).Take(6))
                text.AppendFormat("\n  {0,4:0}: {1}", row.position.z, string.Join("  ",
                    row.Cast<Transform>().Select(o => (o.localPosition.x + 3).ToString("0") + ":" + o.name.Replace("(Clone)", ""))));
            return text.ToString();
        }
    }
}
