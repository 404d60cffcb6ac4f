/*
 * Shows one item property as a name and a value, and can compare it with a second value. A
 * direction arrow appears when the change is nonzero, and the compared value is wrapped in one of
 * two rich-text color tags depending on the sign of the change. The float overload of
 * UpdateComparePropertyInfo formats both numbers and passes its computed change to UpdateProperty.
 * The string overload takes the change from the caller and sets the fields directly.
 * ComparePropertyValue is optional: it is looked up after auto-binding and may stay null.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    class CommonItemDetailOnePropertyUICtroller : UIControllerBase
    {
        [AutoBind("./PropertyName")]
        public Text PropertyName;
        [AutoBind("./PropertyValue")]
        public Text PropertyValue;
        public Text ComparePropertyValue;

        [AutoBind("./Arrow")]
        public GameObject Arrow;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // ComparePropertyValue is found by hand rather than through AutoBind, so a prefab
            // without this child simply leaves the field null.
            var componentTransform = this.transform.Find("ComparePropertyValue");
            if (componentTransform != null)
            {
                this.ComparePropertyValue = componentTransform.GetComponent<Text>();
            }
        }

        public void UpdateProperty(string propertyName, string valueStr, float changeValue = 0)
        {
            // A null or empty name keeps whatever label is already shown, so callers can update
            // only the value.
            if (!string.IsNullOrEmpty(propertyName))
            {
                PropertyName.text = propertyName;
            }
            PropertyValue.text = valueStr;

            // The arrow is shown for any nonzero change, whatever its sign.
            Arrow.SetActive(changeValue != 0 ? true : false);
        }

        public void UpdateComparePropertyInfo(string propertyName, float value, float compareValue, bool hideNoChange = false, DigitFormatUtil.DigitFormatType formatType = DigitFormatUtil.DigitFormatType.None, bool isShipVolumn = false)
        {
            float change;
            // isShipVolumn reverses the sign of the change. For example, value 10 and compareValue
            // 8 give 2 normally but -2 with the flag set.
            change = !isShipVolumn ? value - compareValue : compareValue - value;

            // The change counts only beyond a tolerance of 0.00001, so float rounding noise is
            // treated as no change when hideNoChange is set.
            bool changed = Math.Abs(change) > 0.00001f;

            if (hideNoChange && !changed)
            {
                this.gameObject.SetActive(false);
                return;
            }

            this.gameObject.SetActive(true);
            var valStr = StringFormatUtil.ConvertFloatToRemain1BehindPointString(value, formatType);
            this.UpdateProperty(propertyName, valStr, change);

            if(ComparePropertyValue != null)
            {
                var comparestr = StringFormatUtil.ConvertFloatToRemain1BehindPointString(compareValue, formatType);
                // A positive change gets the first color tag; a negative or zero change gets the
                // second.
                if (change > 0)
                {
                    comparestr = string.Format("<color=#d73d31ff>{0}</color>", comparestr);
                }
                else
                {
                    comparestr = string.Format("<color=#85c342ff>{0}</color>", comparestr);
                }
                this.ComparePropertyValue.text = comparestr;
            }
        }

        /// <summary>
        /// Here the caller supplies the change directly. This overload writes
        /// ComparePropertyValue.text, so the prefab needs a ComparePropertyValue child.
        /// </summary>
        public void UpdateComparePropertyInfo(string propertyName, string valueStr, string compareValueStr, float changeValue, bool hideNoChange)
        {
            bool changed = Math.Abs(changeValue) > 0.00001f;

            if (hideNoChange && !changed)
            {
                this.gameObject.SetActive(false);
                return;
            }

            this.gameObject.SetActive(true);

            if (!string.IsNullOrEmpty(propertyName))
            {
                PropertyName.text = propertyName;
            }
            PropertyValue.text = valueStr;
            if (changeValue > 0)
            {
                compareValueStr = string.Format("<color=#d73d31ff>{0}</color>", compareValueStr);
            }
            else
            {
                compareValueStr = string.Format("<color=#85c342ff>{0}</color>", compareValueStr);
            }
            this.ComparePropertyValue.text = compareValueStr;

            Arrow.SetActive(changeValue != 0 ? true : false);
        }
    }
}
