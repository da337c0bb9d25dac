// Stand-in for RMSLib's validation results (RMSLib can't be had here).
using System.Collections.Generic;
using System.Linq;

namespace RMSLib.AppData
{
    public enum ValidationResultType
    {
        Error,
        Warning,
    }

    public class ValidationResultItem
    {
        public ValidationResultItem(ValidationResultType type, string fieldName, string message)
        {
            Type = type;
            FieldName = fieldName;
            Message = message;
        }

        public ValidationResultType Type { get; private set; }

        public string FieldName { get; private set; }

        public string Message { get; private set; }
    }

    public class ValidationResult
    {
        private readonly List<ValidationResultItem> _items = new List<ValidationResultItem>();

        public bool HasError => _items.Any(e => e.Type == ValidationResultType.Error);

        public bool HasWarning => _items.Any(e => e.Type == ValidationResultType.Warning);

        public void Add(ValidationResultItem item)
        {
            _items.Add(item);
        }

        /// <summary>
        /// A new result with the items of both; either may be null.
        /// </summary>
        public static ValidationResult Combine(ValidationResult a, ValidationResult b)
        {
            var result = new ValidationResult();
            foreach (var source in new[] { a, b }.Where(e => e != null))
                result._items.AddRange(source._items);
            return result;
        }

        public ValidationResultItem FindByFieldName(string fieldName)
        {
            return _items.Find(e => e.FieldName == fieldName);
        }

        public string GetAllErrorMessages()
        {
            return GetMessages(ValidationResultType.Error);
        }

        public string GetAllWarningMessages()
        {
            return GetMessages(ValidationResultType.Warning);
        }

        private string GetMessages(ValidationResultType type)
        {
            return string.Join("\n", _items.Where(e => e.Type == type).Select(e => e.Message));
        }
    }
}
