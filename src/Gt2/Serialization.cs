using System;
using System.Linq.Expressions;
using System.Reflection;
using Gt2.Common;

namespace Gt2.Serialization
{
    /// <summary>
    /// An object that can travel in a Command: GetObjectData names its fields, in the order they are
    /// written and read.
    /// </summary>
    public interface Serializable
    {
        void GetObjectData(SerializationInfo info);
    }

    /// <summary>
    /// Handed to GetObjectData. Each AddValue names one field (() => m_field); while writing the
    /// field's value goes into the command, while reading the next value of the command is stored
    /// into the field. Both sides therefore follow the same order.
    /// </summary>
    public class SerializationInfo
    {
        private readonly Command m_cmd;
        private readonly bool m_bReading;

        public SerializationInfo(Command cmd, bool reading)
        {
            m_cmd = cmd;
            m_bReading = reading;
        }

        public void AddValue<T>(Expression<Func<T>> member)
        {
            MemberExpression body = (MemberExpression)member.Body;
            object owner = body.Expression is ConstantExpression c ? c.Value : Expression.Lambda(body.Expression).Compile().DynamicInvoke();
            FieldInfo field = body.Member as FieldInfo;
            PropertyInfo property = body.Member as PropertyInfo;
            if (!m_bReading)
            {
                m_cmd.WriteValue(typeof(T), field != null ? field.GetValue(owner) : property.GetValue(owner));
                return;
            }
            object value = m_cmd.ReadValue(typeof(T));
            if (field != null) field.SetValue(owner, value);
            else property.SetValue(owner, value);
        }
    }
}
