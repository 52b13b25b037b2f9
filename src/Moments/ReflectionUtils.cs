/*
 * Assigns values to non-public instance fields of a wrapped object and clamps each value to the
 * bounds given by the field's MinAttribute or Unity RangeAttribute. The field is chosen by a
 * lambda such as x => x._delay. Each constrain call turns the lambda into a member name and looks
 * that name up as a non-public field. It then reads the attribute from the field and writes the
 * clamped value through reflection. The instance given to the constructor is the object every
 * write targets.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;

namespace Moments
{
    public class ReflectionUtils<T> where T : class, new()
    {
        #region Private Fields

        private readonly T _Instance;

        #endregion

        #region Public Constructors
        public ReflectionUtils(T instance)
        {
            _Instance = instance;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Only a lambda whose body is a plain member access works; a body that converts or
        /// computes, such as x =&gt; (float)x._f, is not a MemberExpression and throws.
        /// </summary>
        public string GetFieldName<U>(Expression<Func<T, U>> fieldAccess)
        {
            var memberAccess = fieldAccess.Body as MemberExpression;
            if (memberAccess != null)
                return memberAccess.Member.Name;
            
            throw new InvalidOperationException("MEMBER_EXPRESSION_REQUIRED");
        }

        public FieldInfo GetField(string fieldName)
		{
            // Only non-public instance fields are matched; any other name yields null.
            return typeof(T).GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic);
        }

        public A GetAttribute<A>(FieldInfo field) where A : Attribute
        {
            // Returns null when the field does not carry the attribute.
            return (A)Attribute.GetCustomAttribute(field, typeof(A));
        }

        public void ConstrainMin<U>(Expression<Func<T, U>> fieldAccess, float value)
		{
            var field = GetField(GetFieldName(fieldAccess));
            field.SetValue(_Instance, Mathf.Max(value, GetAttribute<MinAttribute>(field).min));
		}

		public void ConstrainMin<U>(Expression<Func<T, U>> fieldAccess, int value)
		{
			var field = GetField(GetFieldName(fieldAccess));
			// Mathf.Max compares floats, so the int is widened and the result is cast back: value
			// 2 with min 5 gives 5.0f, stored as 5, and a fractional result is truncated toward
			// zero.
			field.SetValue(_Instance, (int)Mathf.Max(value, GetAttribute<MinAttribute>(field).min));
		}

        public void ConstrainRange<U>(Expression<Func<T, U>> fieldAccess, float value)
		{
            var field = GetField(GetFieldName(fieldAccess));
            var rangeAttr = GetAttribute<RangeAttribute>(field);

            // Clamps to the attribute's bounds: with Range(0, 1), 1.4 stores 1 and -0.2 stores 0.
            field.SetValue(_Instance, Mathf.Clamp(value, rangeAttr.min, rangeAttr.max));
        }

        public void ConstrainRange<U>(Expression<Func<T, U>> fieldAccess, int value)
        {
            var field = GetField(GetFieldName(fieldAccess));
            var rangeAttr = GetAttribute<RangeAttribute>(field);

            // Same clamp on widened floats, cast back to int: with Range(1, 10), 12 stores 10.
            field.SetValue(_Instance, (int)Mathf.Clamp(value, rangeAttr.min, rangeAttr.max));
        }

        #endregion
    }
}
