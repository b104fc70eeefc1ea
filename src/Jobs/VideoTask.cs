/*
 * Holds one video job's duration, frame size and source and target paths in private fields reached
 * through Get/Set method pairs, on top of the Entity base type. A static helper builds an object
 * of a derived type and fills it by reflection from an object of its base type.
 */
using Newtonsoft.Json;
using System;
using videoGenerator.entity;

namespace Jobs
{
    class VideoTask : Entity
    {
        private TimeSpan duration;
        private int frameWidth;
        private int frameHeight;
        private string sourcePath;
        private string targetPath;

        public TimeSpan GetDuration()
        {
            return duration;
        }
        public void SetDuration(TimeSpan value)
        {
            duration = value;
        }
        public int GetFrameWidth()
        {
            return frameWidth;
        }
        public void SetFrameWidth(int value)
        {
            frameWidth = value;
        }
        public int GetFrameHeight()
        {
            return frameHeight;
        }
        public void SetFrameHeight(int value)
        {
            frameHeight = value;
        }
        public string GetSourcePath()
        {
            return sourcePath;
        }
        public void SetSourcePath(string value)
        {
            sourcePath = value;
        }
        public string GetTargetPath()
        {
            return targetPath;
        }
        public void SetTargetPath(string value)
        {
            targetPath = value;
        }

        public VideoTask(Entity entity) : this()
        {
        }

        public VideoTask(): base()
		{
		}

        /// <summary>
        /// Creates T1 with its parameterless constructor. For each public property of T0 that has
        /// both a getter and a setter, it reads the value from source and writes it to the new
        /// object, which the T1 : T0 constraint allows. Values held only in private fields behind
        /// Get/Set methods are not properties, so they are not copied.
        /// </summary>
        public static T1 CopyProperties<T0, T1>(T0 source) where T1 : T0, new()
        {
            T1 result = new T1();
            Type type = typeof(T0);
            System.Reflection.PropertyInfo[] properties = type.GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                System.Reflection.PropertyInfo propertyInfo = properties[i];
                if (propertyInfo.CanRead && propertyInfo.CanWrite)
                {
                    propertyInfo.SetValue(result, propertyInfo.GetValue(source, null), null);
                }
            }
            return result;
        }
    }
}
