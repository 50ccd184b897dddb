/*
 * Holds a loaded model together with a tree of named child transforms; each child carries a
 * position, rotation and scale, plus its own named children. Children live in a dictionary that is
 * created only on first use. Both AddChild and the string indexer create missing entries, so
 * reading an unknown name adds an empty child instead of failing. The Children property builds a
 * new list on each call, and returns an empty list when nothing was added, so changing that list
 * leaves the tree unchanged.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Collections.Generic;
using System.Linq;

namespace BlockemsData
{
    public class GameObjectData
    {
        public Model Model;
        private Dictionary<string, GameObjectChildData> children;
        public List<GameObjectChildData> Children { get { return children?.Values.ToList() ?? new List<GameObjectChildData>(); } }

        public GameObjectData(ContentManager content, string modelPath)
        {
            Model = content.Load<Model>(modelPath);
        }

        /// <summary>
        /// Does nothing if the name is already present, so an existing child keeps its data.
        /// </summary>
        public void AddChild(string name)
        {
            if (children == null)
                children = new Dictionary<string, GameObjectChildData>();

            if (!children.ContainsKey(name))
                children.Add(name, new GameObjectChildData());
        }

        /// <summary>
        /// Reading a missing name creates and stores a default child, so a plain lookup can grow
        /// the tree; writing adds the value or replaces the entry under that name.
        /// </summary>
        public GameObjectChildData this[string name]
        {
            get
            {
                if (children == null)
                    children = new Dictionary<string, GameObjectChildData>();

                if (!children.ContainsKey(name))
                    children.Add(name, new GameObjectChildData());

                return children[name];
            }
            set
            {
                if (children == null)
                    children = new Dictionary<string, GameObjectChildData>();

                if (!children.ContainsKey(name))
                    children.Add(name, value);

                else children[name] = value;
            }
        }
    }
    public class GameObjectChildData
    {
        /// <summary>
        /// Nothing in AddChild or the indexer sets this field; a child is stored under its key and
        /// Name stays null.
        /// </summary>
        public string Name;
        public Vector3 Pos;
        public Vector3 Rot;
        public Vector4 Scale;
        private Dictionary<string, GameObjectChildData> children;
        public List<GameObjectChildData> Children { get { return children?.Values.ToList() ?? new List<GameObjectChildData>(); } }

        public GameObjectChildData()
        {
            // The default scale is all zeros, so a child made by AddChild or the indexer has zero
            // scale until Scale is set.
            Pos = Vector3.Zero;
            Rot = Vector3.Zero;
            Scale = Vector4.Zero;
        }

        public GameObjectChildData(Vector3 pos, Vector3 rot, Vector4 scale)
        {
            Pos = pos;
            Rot = rot;
            Scale = scale;
        }

        public void AddChild(string name)
        {
            if (children == null)
                children = new Dictionary<string, GameObjectChildData>();

            if (!children.ContainsKey(name))
                children.Add(name, new GameObjectChildData());
        }

        public GameObjectChildData this[string name]
        {
            get
            {
                if (children == null)
                    children = new Dictionary<string, GameObjectChildData>();

                if (!children.ContainsKey(name))
                    children.Add(name, new GameObjectChildData());

                return children[name];
            }
            set
            {
                if (children == null)
                    children = new Dictionary<string, GameObjectChildData>();

                if (!children.ContainsKey(name))
                    children.Add(name, value);

                else children[name] = value;
            }
        }
    }
}
