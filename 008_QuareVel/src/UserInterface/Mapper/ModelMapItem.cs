using System;
using System.Linq.Expressions;
using QuareVel.Exception;
using QuareVel.Properties;
using QuareVel.Property;
using QuareVel.Reflection;

namespace QuareVel.UserInterface.Mapper
{
    /// <summary>
    /// One mapping of an <see cref="IModelMapper{TEntity}"/>: a property of the model entity and
    /// the property of a user interface element that shows it.
    /// </summary>
    /// <typeparam name="TEntity">The model entity.</typeparam>
    public class ModelMapItem<TEntity> where TEntity : class
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModelMapItem{TEntity}"/> class.
        /// </summary>
        /// <param name="entityPropertyAccess">The model property, e.g. <c>p =&gt; p.Surname</c>.</param>
        /// <param name="ui">The user interface element.</param>
        /// <param name="uiPropertyAccess">The element's property, e.g. <c>() =&gt; textEdit.Text</c>.</param>
        /// <exception cref="ModelMapException">An expression accesses no property.</exception>
        public ModelMapItem(Expression<Func<TEntity, object>> entityPropertyAccess, object ui, Expression<Func<object>> uiPropertyAccess)
        {
            EntityPropertyName = ExpressionHelper.GetPropertyName(entityPropertyAccess);
            UiPropertyName = ExpressionHelper.GetPropertyName(uiPropertyAccess);
            if (EntityPropertyName == null || UiPropertyName == null)
            {
                throw ExceptionFactory.Instance.CreateException<ModelMapException>(Resources.ModelMapItem_NoMemberExpressionFound);
            }

            Ui = ui;
            UiPropertyName = UiPropertyName.Substring(UiPropertyName.LastIndexOf('.') + 1);
        }

        public string EntityPropertyName { get; private set; }

        public object Ui { get; private set; }

        public string UiPropertyName { get; private set; }

        /// <summary>
        /// Shows the model property's value in the user interface element.
        /// </summary>
        public void CopyModelToUI(TEntity entity)
        {
            object ui = Ui;
            NativePropertyHelper.SetValue(UiPropertyName, NativePropertyHelper.GetPropertyValue(EntityPropertyName, entity), ref ui);
        }

        /// <summary>
        /// Takes the user interface element's value into the model property.
        /// </summary>
        public void CopyUIToModel(TEntity entity)
        {
            object model = entity;
            NativePropertyHelper.SetValue(EntityPropertyName, NativePropertyHelper.GetPropertyValue(UiPropertyName, Ui), ref model);
        }
    }
}
