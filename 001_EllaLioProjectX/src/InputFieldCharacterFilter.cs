/*
 * Attaches a validation callback to the InputField on the same object. The callback rejects typed
 * characters that match the pattern: surrogate code units (\p{Cs}) or the zero-width joiner.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class InputFieldCharacterFilter : MonoBehaviour
{
      const string pattern = @"\p{Cs}|\u200d";

      private void Awake()
      {
            var input = gameObject.GetComponent<InputField>();
            if (input != null)
            {
                  input.onValidateInput = new InputField.OnValidateInput(CharacterFilterFunc);
            }
      }

      private char CharacterFilterFunc(string text, int charIndex, char addedChar)
      {
            string tempStr = string.Format("{0}", addedChar);
            bool isEmoji = Regex.IsMatch(tempStr, pattern);
            // Returning char 0 makes the InputField drop the character; any other character is
            // inserted unchanged.
            return isEmoji ? (char)0 : addedChar;
      }

      private void OnDestroy()
      {
            var input = gameObject.GetComponent<InputField>();
            if (input != null)
            {
                  input.onValidateInput -= new InputField.OnValidateInput(CharacterFilterFunc);
            }
      }
}
