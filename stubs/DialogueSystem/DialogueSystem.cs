// Stand-in for the Dialogue System middleware (PixelCrushers.DialogueSystem): its Lua environment,
// DialogueManager and the data types the scripts call. DialogueLua keeps variables and actor fields
// by name; Lua.Run does what a dialogue entry's script does with the registered functions: one call
// of a registered function with literal arguments, optionally after `return`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class Lua
    {
        public struct Result
        {
            private readonly object value;

            public Result(object value)
            {
                this.value = value;
            }

            /// <summary>
            /// Null when the value is unset.
            /// </summary>
            public string asString => value?.ToString();
            public int AsInt => double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? (int)number : 0;
            public bool AsBool => value is bool b && b;
        }

        private static readonly Dictionary<string, (object target, MethodInfo method)> functions = new Dictionary<string, (object, MethodInfo)>();
        private static readonly Regex call = new Regex(@"^\s*(?:return\s+)?(\w+)\s*\((.*)\)\s*$");
        private static readonly Regex literal = new Regex(@"""(?<text>[^""]*)""|true|false|-?[\d.]+");

        /// <summary>
        /// A name registered again is replaced.
        /// </summary>
        public static void RegisterFunction(string functionName, object target, MethodInfo method)
        {
            functions[functionName] = (target, method);
        }

        public static void UnregisterFunction(string functionName)
        {
            functions.Remove(functionName);
        }

        public static Result Run(string luaCode)
        {
            Match match = call.Match(luaCode);
            if (!match.Success || !functions.TryGetValue(match.Groups[1].Value, out var function))
            {
                Debug.LogError("Lua code '" + luaCode + "' calls no registered function.");
                return new Result(null);
            }
            ParameterInfo[] parameters = function.method.GetParameters();
            object[] args = literal.Matches(match.Groups[2].Value)
                .Select((m, i) => Convert.ChangeType(m.Groups["text"].Success ? m.Groups["text"].Value : m.Value, parameters[i].ParameterType, CultureInfo.InvariantCulture))
                .ToArray();
            return new Result(function.method.Invoke(function.target, args));
        }
    }

    public static class SymbolExtensions
    {
        /// <summary>
        /// The method that the lambda calls.
        /// </summary>
        public static MethodInfo GetMethodInfo(Expression<Action> expression)
        {
            return ((MethodCallExpression)expression.Body).Method;
        }
    }

    public static class DialogueLua
    {
        private static readonly Dictionary<string, object> variables = new Dictionary<string, object>();
        private static readonly Dictionary<string, object> actorFields = new Dictionary<string, object>();

        public static Lua.Result GetVariable(string variable) => new Lua.Result(variables.GetValueOrDefault(variable));

        public static bool GetVariable(string variable, bool defaultValue) => variables.GetValueOrDefault(variable) is bool value ? value : defaultValue;

        public static void SetVariable(string variable, object value) => variables[variable] = value;

        public static Lua.Result GetActorField(string actor, string field) => new Lua.Result(actorFields.GetValueOrDefault(actor + "." + field));

        public static void SetActorField(string actor, string field, object value) => actorFields[actor + "." + field] = value;
    }

    public static class DialogueManager
    {
        public static DialogueDatabase masterDatabase = new DialogueDatabase();
        public static DisplaySettings displaySettings = new DisplaySettings();
        public static ConversationState currentConversationState { get; private set; }
        public static string lastConversationStarted { get; private set; }
        public static bool isConversationActive => currentConversationState != null;

        /// <summary>
        /// The conversation becomes active with an empty subtitle; the host's side sets the line it
        /// shows.
        /// </summary>
        public static void StartConversation(string title)
        {
            lastConversationStarted = title;
            currentConversationState = new ConversationState();
        }

        public static void StopConversation()
        {
            currentConversationState = null;
        }

        public static void ShowAlert(string message)
        {
            Console.WriteLine("Alert: " + message);
        }

        /// <summary>
        /// There is no localization table: the text itself.
        /// </summary>
        public static string GetLocalizedText(string text) => text;
    }

    public static class DialogueDebug
    {
        public static bool logInfo;
    }

    public class DialogueDatabase
    {
        public List<Actor> actors = new List<Actor>();
    }

    public class Actor
    {
        public string Name;
    }

    public class ConversationState
    {
        public Subtitle subtitle = new Subtitle();
    }

    public class Subtitle
    {
        public DialogueEntry dialogueEntry = new DialogueEntry();
        public FormattedText formattedText = new FormattedText();
        public string sequence = string.Empty;
    }

    public class FormattedText
    {
        public string text = string.Empty;
    }

    public class DialogueEntry
    {
    }

    public class Response
    {
    }

    public class DisplaySettings
    {
        public class AlertSettings
        {
            public bool allowAlertsDuringConversations;
        }

        public AlertSettings alertSettings = new AlertSettings();
    }

    public class ConversationControl : MonoBehaviour
    {
    }
}
