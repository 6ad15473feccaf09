/*
 * Builds a trie of search terms, gives each node a fallback node, and then walks text one
 * character at a time to reach the nodes where terms end. Construction clears the root, inserts
 * each non-null term, sets fail links once the whole trie exists, and then resets the cursor. A
 * single cursor node is shared by building and searching, so Seek and Search continue from the
 * previous position until ResetCursor is called.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Interfaces;

namespace PelbeNo.Common.Helpers
{
    public class AhoCorasickStringMatcher
    {
        private readonly RootCharacterNode _rootCharacterNode;
        /// <summary>
        /// Current position in the trie; building, TermFoundInMap and Seek all move it, which is
        /// why LoadSearchParameters resets it last.
        /// </summary>
        private ICharacterNode _cursorNode;
        private char _cursorCharacter;

        public AhoCorasickStringMatcher(IEnumerable<string> searchParameters)
        {
            _rootCharacterNode = new RootCharacterNode();

            LoadSearchParameters(searchParameters);
        }

        private void LoadSearchParameters(IEnumerable<string> searchParameters)
        {
            _rootCharacterNode.Clear();
            BuildMap(searchParameters);
            EstablishFailOver();
            ResetCursor();
        }

        private void BuildMap(IEnumerable<string> searchParameters)
        {
            foreach (var searchParameter in searchParameters)
            {
                if (searchParameter == null) continue;
                AddSearchParameter(searchParameter);
            }
        }

        /// <summary>
        /// Follows existing children while the prefix is already present and creates nodes for the
        /// rest, so terms that share a prefix share nodes; adding "hers" after "he" creates only
        /// the r and s nodes under the e node.
        /// </summary>
        private void AddSearchParameter(string searchParameter)
        {
            ResetCursor();

            foreach (var character in searchParameter)
            {
                SetCursorCharacter(character);

                AdvanceCursorOrAddNewCharacterNode();
            }

            SetCursorAsMatch();
        }

        private void AdvanceCursorOrAddNewCharacterNode()
        {
            if (CursorContainsCharacter())
            {
                AdvanceCursor();
                return;
            }

            AddNewCharacterNode();
        }

        private void AddNewCharacterNode()
        {
            // New nodes start with the root as their fail node, and EstablishFailOver replaces it
            // only where a suffix is found.
            var newCharacterNode = new CharacterNode(_rootCharacterNode,
                                                     _cursorCharacter,
                                                     _cursorNode);
            _cursorNode.Add(newCharacterNode);
            _cursorNode = newCharacterNode;
        }

        private void SetCursorAsMatch()
        {
            _cursorNode.IsMatch = true;
        }

        private void EstablishFailOver()
        {
            foreach (var characterNode in AllCharacterNodes())
            {
                SetLongestFailuresIfTermsFoundInMap(characterNode);
            }
        }

        public ICharacterNode[] AllCharacterNodes()
        {
            return _rootCharacterNode.ListAllCharacterNodes();
        }

        /// <summary>
        /// Drops leading characters one at a time, trying suffixes down to a single character, and
        /// each suffix that is a path from the root assigns the node it reaches as the fail node;
        /// with terms "he" and "she", node "sh" gets node "h" and node "she" gets node "he".
        /// </summary>
        private void SetLongestFailuresIfTermsFoundInMap(ICharacterNode characterNode)
        {
            var term = characterNode.Term;

            while (term.Length > 1)
            {
                term = term.Remove(0, 1);

                if (TermFoundInMap(term))
                {
                    characterNode.FailCharacterNode = _cursorNode;
                }
            }
        }

        private bool TermFoundInMap(string term)
        {
            ResetCursor();

            foreach (var character in term)
            {
                SetCursorCharacter(character);

                // Contains is checked before advancing so only real children count here and fail
                // links are never followed.
                if (!CursorContainsCharacter())
                {
                    return false;
                }

                AdvanceCursor();
            }

            return true;
        }

        private void SetCursorCharacter(char character)
        {
            _cursorCharacter = character;
        }

        private bool CursorContainsCharacter()
        {
            return _cursorNode.Contains(_cursorCharacter);
        }

        public void ResetCursor()
        {
            _cursorNode = _rootCharacterNode;
        }

        /// <summary>
        /// Moves by one character, falling back through fail links when no child matches; the
        /// caller reads IsMatch on the returned node.
        /// </summary>
        public ICharacterNode Seek(char character)
        {
            SetCursorCharacter(character);
            AdvanceCursor();
            return _cursorNode;
        }

        public ICharacterNode Search(string value)
        {
            foreach (var character in value)
            {
                Seek(character);
            }
            return _cursorNode;
        }

        private void AdvanceCursor()
        {
            _cursorNode = _cursorNode.Next(_cursorCharacter);
        }
    }
}
