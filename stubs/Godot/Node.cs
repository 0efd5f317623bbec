// Stands in for the Godot 3 engine: the node tree, node paths and the per-frame callbacks.
using System;
using System.Collections.Generic;

namespace Godot
{
    public class NodePath
    {
        private readonly string path;

        public NodePath(string path) => this.path = path;

        public static implicit operator NodePath(string path) => new NodePath(path);

        public override string ToString() => path;
    }

    public class Node : Object
    {
        private static int unnamed;
        private Node parent;
        private SceneTree tree;
        private bool ready;
        internal readonly List<Node> Children = new List<Node>();

        public string Name { get; set; } = "";

        public virtual void _Ready() { }
        public virtual void _Process(float delta) { }
        public virtual void _PhysicsProcess(float delta) { }
        public virtual void _Input(InputEvent @event) { }

        /// <summary>Advances what the engine runs on its own each frame: tweens and animations.</summary>
        internal virtual void Advance(float delta) { }

        public SceneTree GetTree() => tree;

        public bool IsInsideTree() => tree != null;

        public Node GetParent() => parent;

        public T GetParent<T>() where T : class => (T)(object)parent;

        public T GetParentOrNull<T>() where T : class => parent as T;

        public Node GetNode(NodePath path)
        {
            var text = path.ToString();
            var node = this;
            if (text.StartsWith("/"))
            {
                node = tree?.Root;
                text = text.Substring("/root".Length);
            }
            foreach (var name in text.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                node = name == "." ? node : name == ".." ? node?.parent : node?.Children.Find(c => c.Name == name);
            }
            // A path that finds nothing throws here. Godot reports an error and returns null
            // instead.
            return node ?? throw new InvalidOperationException("Node not found: " + path + " from " + TracePath());
        }

        public T GetNode<T>(NodePath path) where T : class => (T)(object)GetNode(path);

        /// <summary>The first descendant by that name, or null.</summary>
        public Node FindNode(string mask)
        {
            foreach (var child in Children)
            {
                // This is an exact name match at any depth. Godot's FindNode treats the mask as a
                // wildcard pattern and, by default, skips nodes without an owner.
                var found = child.Name == mask ? child : child.FindNode(mask);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>A subtree added under a node in the tree enters it; _Ready runs children first.</summary>
        public void AddChild(Node node)
        {
            if (node.Name == "")
            {
                node.Name = "@" + node.GetType().Name + "@" + ++unnamed;
            }
            node.parent = this;
            Children.Add(node);
            if (tree != null)
            {
                node.SetTree(tree);
                node.ReadyAll();
            }
        }

        public void QueueFree() => tree?.QueueFree(this);

        internal void SetTree(SceneTree tree)
        {
            this.tree = tree;
            freed = tree == null;
            foreach (var child in Children)
            {
                child.SetTree(tree);
            }
        }

        private void ReadyAll()
        {
            foreach (var child in Children.ToArray())
            {
                child.ReadyAll();
            }
            if (!ready)
            {
                ready = true;
                _Ready();
            }
        }

        internal void Detach()
        {
            parent?.Children.Remove(this);
            parent = null;
            SetTree(null);
        }

        internal void Collect(List<Node> nodes)
        {
            nodes.Add(this);
            foreach (var child in Children)
            {
                child.Collect(nodes);
            }
        }

        /// <summary>The path the trace names: from the current scene, or from the root.</summary>
        internal string TracePath()
        {
            var path = Name;
            for (var node = parent; node?.parent != null && node != tree?.CurrentScene; node = node.parent)
            {
                path = node.Name + "/" + path;
            }
            return path;
        }
    }
}
