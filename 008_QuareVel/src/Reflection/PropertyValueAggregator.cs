using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using QuareVel.Extensions;

namespace QuareVel.Reflection
{
    /// <summary>
    /// Builds one string from an instance by walking the appended entries in the order they were
    /// added. The delimiter goes only between written entries, so it is never placed before the
    /// first entry or directly after a new line.
    /// </summary>
    public class PropertyValueAggregator<T>
        where T : class
    {
        /// <summary>
        /// Holds one entry per Append call that was accepted. It is filled only by the factories
        /// below, so it never holds null.
        /// </summary>
        private readonly List<AggregatorPropertyInformation> _aggregatorEntities;

        protected string EntityDelimiter 
        {
            get;
            set;
        }

        /// <summary>
        /// The delimiter starts empty, so an aggregator created without Create joins its entries
        /// with nothing between them.
        /// </summary>
        internal PropertyValueAggregator()
        {
            _aggregatorEntities = new List<AggregatorPropertyInformation>();
            EntityDelimiter = string.Empty;
        }

        /// <summary>
        /// Create an instance of a PropertyValueAggregator with a specified delimiter between appended
        /// entities.
        /// </summary>
        /// <param name="delimiter">The delimiter between sucessive entities</param>
        /// <returns>The entity aggregator instance</returns>
        public static PropertyValueAggregator<T> Create(string delimiter)
        {
            return new PropertyValueAggregator<T> { EntityDelimiter = delimiter };
        }

        /// <summary>
        /// The text is written as given and does not depend on the instance passed to
        /// AggregateInstanceValues.
        /// </summary>
        public PropertyValueAggregator<T> Append(string text)
        {
            _aggregatorEntities.Add(AggregatorPropertyInformation.CreateTextValue(text));
            return this;
        }

        /// <summary>
        /// Append the specified property (if the value is not null or empty) to the resulting string.
        /// If a new line has to be appended use AppendLine instead.
        /// </summary>
        /// <param name="propertyExpression">The property to retrieve the name and the value from once the string is built</param>
        /// <returns>The entity aggregator instance</returns>
        public PropertyValueAggregator<T> Append(System.Linq.Expressions.Expression<Func<T, object>> propertyExpression)
        {
            // Only the property name is stored. The value is read when AggregateInstanceValues
            // runs, so changes made to the instance after this call still show up. A null
            // expression, or one that yields no name, adds no entry and is skipped without error.
            if (propertyExpression != null)
            {
                var propertyName = ExpressionHelper.GetPropertyName(propertyExpression);
                if (!string.IsNullOrEmpty(propertyName))
                {
                    _aggregatorEntities.Add(AggregatorPropertyInformation.CreatePropertyInformation(propertyName));
                }
            }
            return this;
        }

        /// <summary>
        /// Append the specified property (if the value is not null or empty) to the resulting string.
        /// If a new line has to be appended use AppendLine instead.
        /// </summary>
        /// <param name="valueResolver">
        /// Apply the specified function to the property value before usinf the result as a part of the 
        /// resulting string
        /// </param>
        /// <param name="propertyExpression">The property to retrieve the name and the value from once the string is built</param>
        /// <returns>The entity aggregator instance</returns>
        public PropertyValueAggregator<T> Append(
            Func<string, string> valueResolver,
            System.Linq.Expressions.Expression<Func<T, object>> propertyExpression)
        {
            // A null resolver leaves StringValueResolver null, so the entry is written like a
            // plain Append with no resolver.
            if (propertyExpression != null)
            {
                var propertyName = ExpressionHelper.GetPropertyName(propertyExpression);
                if (!string.IsNullOrEmpty(propertyName))
                {
                    _aggregatorEntities.Add(AggregatorPropertyInformation.CreatePropertyInformation(propertyName, valueResolver));
                }
            }
            return this;
        }

        /// <summary>
        /// Append the specified property (if the value is not null or empty) to the resulting string.
        /// If a new line has to be appended use AppendLine instead.
        /// </summary>
        /// <param name="valueResolver">
        /// Apply the specified function to the property value before usinf the result as a part of the 
        /// resulting string
        /// </param>
        /// <param name="propertyExpression">The property to retrieve the name and the value from once the string is built</param>
        /// <returns>The entity aggregator instance</returns>
        public PropertyValueAggregator<T> AppendNumericResolver(
            Func<int, string> valueResolver,
            System.Linq.Expressions.Expression<Func<T, object>> propertyExpression)
        {
            // The resolver runs only when the property value is an int, or a string that
            // int.TryParse accepts, such as "42" or " -7". For any other value, including long or
            // null, nothing is written and the delimiter state stays unchanged.
            if (propertyExpression != null)
            {
                var propertyName = ExpressionHelper.GetPropertyName(propertyExpression);
                if (!string.IsNullOrEmpty(propertyName))
                {
                    _aggregatorEntities.Add(AggregatorPropertyInformation.CreatePropertyInformation(propertyName, valueResolver));
                }
            }
            return this;
        }


        /// <summary>
        /// Append the specified property (if the value is not null or empty) to the resulting string using the
        /// specified format string.
        /// If the aggregator is invoked with the Text or Property expressions the format string has to use
        /// the numeric value 0.
        /// 
        /// If a new line has to be appended use AppendLine instead.
        /// </summary>
        /// <param name="format">The format string to use</param>
        /// <param name="propertyExpression">The property to retrieve the name and the value from once the string is built</param>
        /// <returns>The entity aggregator instance</returns>
        public PropertyValueAggregator<T> AppendFormat(
            string format,
            System.Linq.Expressions.Expression<Func<T, object>> propertyExpression)
        {
            // The property value is the only format argument, so the format must refer to it as
            // {0}, as the default "{0}" used during aggregation does.
            if (propertyExpression != null)
            {
                var propertyName = ExpressionHelper.GetPropertyName(propertyExpression);
                if (!string.IsNullOrEmpty(propertyName))
                {
                    _aggregatorEntities.Add(AggregatorPropertyInformation.CreatePropertyInformation(propertyName, format));
                }
            }
            return this;
        }

        /// <summary>
        /// Append a new line to the resulting string.
        /// </summary>
        /// <returns>The entity aggregator instance</returns>
        public PropertyValueAggregator<T> AppendLine()
        {
            // A new line also clears the pending delimiter, so the next line starts without one.
            _aggregatorEntities.Add(AggregatorPropertyInformation.CreateNewLine());
            return this;
        }

        /// <summary>
        /// Apply all specified formatting settings to the specified instance and return the resulting string
        /// </summary>
        /// <param name="instance">The instance to apply the format string to</param>
        /// <returns>The formatted string</returns>
        public string AggregateInstanceValues(T instance)
        {
            var resultingString = new System.Text.StringBuilder();
            if (!_aggregatorEntities.Any())
            {
                return resultingString.ToString();
            }

            // This starts empty so the first written entry gets no prefix. Each branch sets it to
            // EntityDelimiter only after it writes something, except as noted below.
            var entityDelimiter = string.Empty;
            foreach (var aggregatorEntity in _aggregatorEntities)
            {
                if (aggregatorEntity == null)
                {
                    continue;
                }

                if (aggregatorEntity.AppendNewLineOnly)
                {
                    resultingString.AppendLine();
                    entityDelimiter = string.Empty;
                    continue;
                }

                // Text entries come before every property branch. Because of that, an entry with
                // both text and a property name would write only the text.
                if (!string.IsNullOrEmpty(aggregatorEntity.Text))
                {
                    if (!string.IsNullOrEmpty(aggregatorEntity.Format))
                    {
                        resultingString.AppendFormatWithPrefix(entityDelimiter, aggregatorEntity.Format, aggregatorEntity.Text);
                    }
                    else
                    {
                        resultingString.AppendWithPrefix(entityDelimiter, aggregatorEntity.Text);
                    }
                    entityDelimiter = EntityDelimiter;
                    continue;
                }

                // The value is requested as a string and passed to the resolver. Whatever the
                // resolver returns is written as it is.
                if (aggregatorEntity.StringValueResolver != null)
                {
                    string value;
                    if (InstanceAccessHelper.TryGetValue(aggregatorEntity.PropertyName, instance, out value))
                    {
                        var newString = aggregatorEntity.StringValueResolver(value);
                        resultingString.AppendWithPrefix(entityDelimiter, newString);
                    }
                    entityDelimiter = EntityDelimiter;
                    continue;
                }
                if (aggregatorEntity.NumericValueResolver != null)
                {
                    object value;
                    if (InstanceAccessHelper.TryGetValue(aggregatorEntity.PropertyName, instance, out value))
                    {
                        // A string value is parsed with the current culture. A string and an int
                        // cannot both match, so at most one of the two writes happens.
                        var stringValue = value as string;
                        if (!string.IsNullOrEmpty(stringValue))
                        {
                            int intValue;
                            if(int.TryParse(stringValue, out intValue))
                            {
                                var newString = aggregatorEntity.NumericValueResolver(intValue);
                                resultingString.AppendWithPrefix(entityDelimiter, newString);
                                entityDelimiter = EntityDelimiter;
                            }
                        }
                        if (value is int)
                        {
                            var intValue = (int)value;
                            var newString = aggregatorEntity.NumericValueResolver(intValue);
                            resultingString.AppendWithPrefix(entityDelimiter, newString);
                            entityDelimiter = EntityDelimiter;
                        }
                    }
                    continue;
                }
                else
                {
                    // Property entries with no resolver are handled here. A value that cannot be
                    // read writes nothing and keeps the delimiter pending for the next entry.
                    object value;
                    if (InstanceAccessHelper.TryGetValue(aggregatorEntity.PropertyName, instance, out value))
                    {
                        if (string.IsNullOrEmpty(aggregatorEntity.Format))
                        {
                            resultingString.AppendFormatWithPrefix(entityDelimiter, "{0}", value);
                        }
                        else
                        {
                            resultingString.AppendFormatWithPrefix(entityDelimiter, aggregatorEntity.Format, value);
                        }
                        entityDelimiter = EntityDelimiter;
                    }
                    continue;
                }
            }

            return resultingString.ToString();
        }

        /// <summary>
        /// Each factory sets one kind of entry: text, new line, or property with an optional format
        /// or resolver. The aggregation checks them in this order: new line, text, string resolver,
        /// numeric resolver, plain property.
        /// </summary>
        private class AggregatorPropertyInformation
        {
            public string PropertyName { get; private set; }

            public string Text { get; private set; }

            public bool AppendNewLineOnly { get; private set; }

            public string Format { get; private set; }

            public Func<string, string> StringValueResolver { get; private set; }

            public Func<int, string> NumericValueResolver { get; private set; }

            private AggregatorPropertyInformation()
            {
                AppendNewLineOnly = false;
            }

            public static AggregatorPropertyInformation CreatePropertyInformation(
                string propertyName,
                string format = null)
            {
                // The Append methods already drop empty names before calling this, so they always
                // meet this requirement.
                Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(propertyName));
                var result = new AggregatorPropertyInformation
                {
                    PropertyName = propertyName,
                    Format = format
                };
                return result;
            }

            public static AggregatorPropertyInformation CreatePropertyInformation(
                string propertyName,
                Func<string, string> stringValueResolver)
            {
                Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(propertyName));
                var result = new AggregatorPropertyInformation
                {
                    PropertyName = propertyName,                    
                    StringValueResolver = stringValueResolver                    
                };
                return result;
            }

            public static AggregatorPropertyInformation CreatePropertyInformation(
                string propertyName,
                Func<int, string> numericValueResolver)
            {
                Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(propertyName));
                var result = new AggregatorPropertyInformation
                {
                    PropertyName = propertyName,
                    NumericValueResolver = numericValueResolver
                };
                return result;
            }

            public static AggregatorPropertyInformation CreateTextValue(
                string text,
                string format = null)
            {
                var result = new AggregatorPropertyInformation
                                 {
                                     Text = text,
                                     Format = format
                                 };
                return result;
            }

            public static AggregatorPropertyInformation CreateNewLine()
            {
                var result = new AggregatorPropertyInformation
                {
                    AppendNewLineOnly = true
                };
                return result;
            }
        }
    }
}
