/*
 * Visual-tree helpers for WPF that walk up to an ancestor of a given type, list direct children,
 * or search downward for a descendant, each optionally filtered by a predicate. The downward
 * search tries all direct children of a node before recursing into each child in order, so matches
 * among an element's direct children win over deeper ones, but a deep match under an earlier child
 * wins over a shallow one under a later child. GetDoubleAnimationStoryboard separately builds a
 * one-animation Storyboard aimed at a double dependency property of the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace LorveZo.Tool.Extension
{
    public static class DependencyObjectExtension
    {
        /// <summary>
        /// 获取由依赖属性驱动的DoubleAnimation的Storyboard实例
        /// </summary>
        public static Storyboard GetDoubleAnimationStoryboard(this DependencyObject dependencyObject, double from,
            double to, double time, DependencyProperty dependencyProperty)
        {
            // Only double properties are accepted because DoubleAnimation animates doubles.
            if (dependencyProperty.PropertyType != typeof(double))
            {
                throw new ArgumentException("依赖属性必须为double类型", "dependencyProperty");
            }

            // time is in seconds, so 0.5 gives a 500 ms animation.
            var animation = new DoubleAnimation(from, to, new Duration(TimeSpan.FromSeconds(time)));
            var storyboard = new Storyboard();
            storyboard.Children.Add(animation);
            Storyboard.SetTarget(animation, dependencyObject);
            // The path is built from the property's name only, so it is resolved by name on the
            // target object.
            Storyboard.SetTargetProperty(animation, new PropertyPath(dependencyProperty.Name));
            return storyboard;
        }
        /// <summary>
        /// 查找可视树中，依赖对象指定类型的祖父对象
        /// </summary>

        public static T FindVisualAncestor<T>(this DependencyObject dependencyObject)
            where T: DependencyObject
        {
            // A null predicate makes the first ancestor of type T the result.
            return FindVisualAncestor<T>(dependencyObject,null);
        }

        /// <summary>
        /// 查找可视树中，依赖对象满足条件的指定类型的祖父对象
        /// </summary>
        public static T FindVisualAncestor<T>(this DependencyObject dependencyObject, Predicate<T> contion)
               where T : DependencyObject
        {
            // The walk starts at the object itself, so an object that is already a matching T is
            // returned; each step moves to the visual parent until the root's null parent ends the
            // loop.
            for (var parent = dependencyObject; parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                var found = parent as T;
                if (found != null)
                {
                    // A T that fails the condition does not stop the walk; the search keeps
                    // climbing.
                    if (contion == null || contion(found))
                    {
                        return found;
                    }
                }
            }

            return default(T);
        }

        /// <summary>
        /// 返回依赖对象的可视子对象集合
        /// </summary>
        public static IEnumerable<DependencyObject> GetVisualChildren(this DependencyObject dependencyObject)
        {
            // The children are copied into a list at call time, so later tree changes do not alter
            // the returned collection.
            var childrens = new List<DependencyObject>();
            var count = VisualTreeHelper.GetChildrenCount(dependencyObject);
            for (int i = 0; i < count;i++ )
            {
                var children = VisualTreeHelper.GetChild(dependencyObject, i);
                childrens.Add(children);
            }

            return childrens;
        }

        /// <summary>
        /// 返回依赖对象的指定类型的可视子对象集合
        /// </summary>
        public static IEnumerable<T> GetVisualChildren<T>(this DependencyObject dependencyObject)
            where T: DependencyObject
        {
            // OfType drops children that are not T and filters lazily when enumerated.
            return GetVisualChildren(dependencyObject).OfType<T>();
        }

        /// <summary>
        /// 获取指定类型的第一个依赖对象的可视子对象
        /// </summary>
        public static DependencyObject GetVisualChild<T>(this DependencyObject dependencyObject) where T : DependencyObject
        {
            // The declared return type is DependencyObject, so callers receive the first direct
            // child of type T, or null, without the T type.
            return GetVisualChild<T>(dependencyObject, null);
        }

        /// <summary>
        /// 获取依赖对象的满足条件的首个可视子对象
        /// </summary>
        public static T GetVisualChild<T>(this DependencyObject dependencyObject,Predicate<T> condtion)
            where T:DependencyObject
        {
            IEnumerable<T> childrens = dependencyObject.GetVisualChildren<T>();

            if (condtion != null)
            {
                // The condition only narrows direct children; grandchildren are never examined
                // here.
                childrens = childrens.Where(c => condtion(c));
            }

            return childrens.FirstOrDefault();
        }

        /// <summary>
        /// 获取指定的依赖对象下可视树中指定类型的首个元素
        /// </summary>
        public static T GetVisualDescendent<T>(this DependencyObject element)
            where T : DependencyObject
        {
            return GetVisualDescendent<T>(element, null);
        }

        /// <summary>
        /// 根据指定的过滤条件搜索指定类型
        /// </summary>
        public static T GetVisualDescendent<T>(this DependencyObject element,Predicate<T> condtion)
            where T:DependencyObject
        {
            // Direct children are checked first; only when none match does the method recurse into
            // each child in order.
            var child = GetVisualChild<T>(element, condtion);
            if (child != null)
            {
                return child;
            }

            var childrens = GetVisualChildren(element);
            foreach(var children in childrens)
            {
                // The first non-null result from a child's subtree is returned at once, so later
                // children are not searched.
                var found = GetVisualDescendent<T>(children, condtion);
                if(found != null)
                {
                    return found;
                }
            }

            return default(T);
        }
    }
}
