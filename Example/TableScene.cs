using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game.Animations;
using Game.BattleTable;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The host's part of the battle table's scene: it builds the table's objects and components and sets their fields
    /// as the scene would. A field that points at a component or an object gets an object of its own, built the same
    /// way; a template gets the component that its list makes copies of as well. Objects are found again by their path of
    /// field names, as a person finds them on the screen.
    /// </summary>
    public class TableScene
    {
        static readonly Dictionary<string, Type> templates = new Dictionary<string, Type>
        {
            { "_handTemplate", typeof(HandItem) },
            { "_servantTemplate", typeof(Servant) },
            { "_choiceTemplate", typeof(DiscoverItem) },
            { "_itemTemplate", null },
        };
        const int MAX_DEPTH = 14;
        /// <summary>
        /// The places a list of anchors has, such as the slots for the secrets on a master.
        /// </summary>
        const int SLOTS = 5;

        public TableScene()
        {
            var root = new GameObject("BattleTable");
            root.SetActive(false);
            table = root.AddComponent<BattleTableManager>();
            fill(table, "", 0);
            place("_selfMaster", new Vector3(0, 0, -4));
            place("_enemyMaster", new Vector3(0, 0, 4));
            place("_selfField", new Vector3(0, 0, -1.5f));
            place("_enemyField", new Vector3(0, 0, 1.5f));
            root.SetActive(true);
            table.attackAnimation = effectDefine(2, "攻击");
            table.damageAnimation = effectDefine(3, "伤害");
            table.addAnimationDefine(effectDefine(1, "光弹"));
        }
        public BattleTableManager table { get; }
        /// <summary>
        /// The object at the path of field names from the table, such as "_ui/_startDialog".
        /// </summary>
        public T find<T>(string path) where T : class => objects.TryGetValue(path, out var obj) ? obj as T ?? (obj as GameObject)?.GetComponent<T>() ?? (obj as Component)?.GetComponent<T>() : null;

        /// <summary>
        /// One of the table's own animations: an effect that goes from its source to its target in a third of a second.
        /// </summary>
        static UnityAnimationDefine effectDefine(int id, string name)
        {
            var prefab = new GameObject(name);
            prefab.SetActive(false);
            var effect = prefab.AddComponent<VectorEffect>();
            prefab.AddComponent<TableSEPlayer>();
            return new UnityAnimationDefine(id, name) { prefab = effect, duration = 0.3f, type = AnimationType.Targeted };
        }
        /// <summary>
        /// Puts an object of the table where the scene has it: the player's side near, the opponent's far.
        /// </summary>
        void place(string path, Vector3 position) => find<Transform>(path).position = position;
        void fill(Component component, string path, int depth)
        {
            for (var type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                        continue;
                    var fieldPath = path.Length == 0 ? field.Name : path + "/" + field.Name;
                    var value = field.GetValue(component);
                    if (value == null && field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        field.SetValue(component, Activator.CreateInstance(field.FieldType));
                    if (value == null && field.FieldType == typeof(Transform[]))
                        field.SetValue(component, Enumerable.Range(0, SLOTS).Select(i => (Transform)make(typeof(Transform), field.Name + i, component.transform, fieldPath + "/" + i, depth + 1, null)).ToArray());
                    if (value != null || depth >= MAX_DEPTH)
                        continue;
                    var made = make(field.FieldType, field.Name, component.transform, fieldPath, depth + 1, templateOf(type, field.Name));
                    if (made != null)
                        field.SetValue(component, made);
                }
            }
        }
        static Type templateOf(Type owner, string fieldName)
        {
            if (fieldName == "_itemTemplate")
                return owner == typeof(HeadSlots) ? typeof(Secret) : owner == typeof(PilePanel) ? typeof(PilePanelItem) : owner == typeof(Game.BattleTable.UI.KeywordPopUp) ? typeof(Game.BattleTable.UI.KeywordPopUpItem) : null;
            return templates.TryGetValue(fieldName, out var type) ? type : null;
        }
        object make(Type type, string name, Transform parent, string path, int depth, Type template)
        {
            if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract))
                return null;
            var obj = new GameObject(name);
            obj.transform.parent = parent;
            objects[path] = obj;
            if (type == typeof(GameObject))
            {
                if (template != null)
                    fill(obj.AddComponent(template), path, depth);
                return obj;
            }
            var component = type == typeof(Transform) ? obj.transform : obj.AddComponent(type);
            fill(component, path, depth);
            if (template != null)
                fill(obj.AddComponent(template), path, depth);
            return component;
        }
        readonly Dictionary<string, object> objects = new Dictionary<string, object>();
    }
}
