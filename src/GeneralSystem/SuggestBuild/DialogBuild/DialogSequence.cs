/*
 * Types the current dialog's messages into two TextMeshPro fields. AddDialog resets the state and
 * shows the first message, and each NextDialog moves one index forward, marking the last one. When
 * a message finishes typing, it either auto-skips or waits for an outside NextDialog call.
 * Finishing the last message can run a finish feel, immediately or after a delay. The index, the
 * last flag, the break flag and the coroutine handle are shared between the public calls and the
 * two typing coroutines.
 */
namespace RaldaLor.Scripts.GeneralSystem.SuggestBuild.DialogBuild
{
    using RaldaLor.Scripts.UtilsBuild;
    using GeneralSystem.InteractionComponentsBuild;
    using System.Collections;
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine;

    public class DialogSequence : MonoBehaviour
    {
        public TextMeshProUGUI actorText;
        public TextMeshProUGUI dialogueText;

        [SerializeField] private InteractionFeelLite actionFinishDialog;
        [SerializeField] private bool useDelayActionFinishDialog;
        [SerializeField] [ConditionalProperty("useDelayActionFinishDialog")] [Range(0.1f, 10f)]
        private float delayTimeFinishAction;

        /// <summary>
        /// Set by AddDialog and null after RemoveDialog. NextDialog and the coroutines read it
        /// without a null check.
        /// </summary>
        private DialogComponent _currentDialog;
        /// <summary>
        /// Starts at -1, so the first NextDialog shows index 0.
        /// </summary>
        private int _currentDialogIndex;

        /// <summary>
        /// Set by SkipTyping and read by the typing loop before each character.
        /// </summary>
        private bool _isBreakWriting;
        private bool _isWriting;
        /// <summary>
        /// True once the shown index is the array's last. After that, NextDialog only logs.
        /// </summary>
        private bool _lastDialog;

        /// <summary>
        /// Not cleared when the coroutine ends, so SkipTyping still acts after a message has
        /// finished.
        /// </summary>
        private Coroutine _typingCoroutine;

        public void AddDialog(DialogComponent component)
        {
            actorText.text = "";
            dialogueText.text = "";

            _lastDialog = false;
            _currentDialogIndex = -1;
            _currentDialog = component;
            
            NextDialog();
        }
        
        public void RemoveDialog()
        {
            StopAllCoroutines();
            CancelInvoke(nameof(NextDialog));
            CancelInvoke(nameof(ExecuteAction));
            _currentDialog = null;
        }
        
        public void NextDialog()
        {
            if (_lastDialog)
            {
                GameLog.LogMessage("End - Dialog", gameObject);
                return;
            }
            
            // With 3 messages, the test is index >= 1. Calls from -1 and from 0 show indexes 0 and
            // 1, the call from 1 sets the last flag and shows index 2, and a further call only
            // logs. With 1 message the first call is already the last. An empty array throws on
            // the read.
            if (_currentDialogIndex >= _currentDialog.dataDialog.ListMessage.Length-2)
            {
                _lastDialog = true;
            }
            
            _currentDialogIndex++;
            var sentence = _currentDialog.dataDialog.ListMessage[_currentDialogIndex];
            StartDialogue(sentence, sentence.modeType);
        }

        private void StartDialogue(DialogStruct sentence, TypeMode mode)
        {
            actorText.text = sentence.actor;
            // A pending auto skip belongs to the previous message, so it must not skip this one.
            CancelInvoke(nameof(NextDialog));

            // Stops the previous message's typing, so two coroutines never write the same text.
            if (_typingCoroutine != null)
            {
                StopCoroutine(_typingCoroutine);
            }

            // Clears a break request left over from an earlier SkipTyping, so it cannot cut this
            // message short.
            _isBreakWriting = false;

            // A mode other than ByChar or ByTime starts no typing: the actor is set and the
            // message text is left as it was.
            if (mode == TypeMode.ByChar)
            {
                _typingCoroutine = StartCoroutine(TypeSentence(sentence.message, sentence.typingSpeed));
            }
            else if(mode == TypeMode.ByTime)
            {
                _typingCoroutine = StartCoroutine(TypeSentenceByTime(sentence.message, sentence.totalTime));
            }
        }

        private IEnumerator TypeSentenceByTime(string sentence, float time)
        {
            dialogueText.text = "";
            
            var stringChar = sentence.ToCharArray();
            var numberChar = stringChar.Length;

            // The per-character time is time / length. Realtime waits ignore Time.timeScale,
            // unlike TypeSentence.
            var timeCalculated = time / numberChar;

            foreach (char letter in sentence.ToCharArray())
            {
                // After SkipTyping the full text is already shown, so the loop exits without
                // appending more.
                if (_isBreakWriting) { _isBreakWriting = false; break; }

                if (_currentDialog.hasSoundOnTyping)
                {
                    _currentDialog.soundType.ExecuteFeeling(true);
                }
                
                dialogueText.text += letter;
                yield return new WaitForSecondsRealtime(timeCalculated);
            }

            var isLast = _lastDialog;
            // Still the message just typed, since no NextDialog has run yet in this coroutine.
            var currentSentence = _currentDialog.dataDialog.ListMessage[_currentDialogIndex];
            if (currentSentence.autoSkip)
            {
                if (currentSentence.useDelayAutoSkip)
                {
                    // A manual NextDialog before this fires starts the next message, and
                    // StartDialogue cancels this pending call.
                    Invoke(nameof(NextDialog), currentSentence.timeToAutoSkip);
                }
                else
                {
                    NextDialog();
                }
            }

            // The flag was read before a possible NextDialog above, so an immediate auto skip
            // from the second-to-last message leaves the finish to the last one.
            if (isLast)
            {
                GameLog.LogMessage("Complete Dialog", gameObject);
                if (actionFinishDialog != null)
                {
                    if (useDelayActionFinishDialog)
                    {
                        // RemoveDialog cancels this if the dialog is disabled first.
                        Invoke(nameof(ExecuteAction), delayTimeFinishAction);
                    }
                    else
                    {
                        ExecuteAction();
                    }
                }
            }
        }

        /// <summary>
        /// WaitForSeconds follows Time.timeScale, so slow motion stretches typing and a timeScale
        /// of 0 halts it.
        /// </summary>
        private IEnumerator TypeSentence(string sentence, float speed)
        {
            dialogueText.text = "";
            foreach (char letter in sentence.ToCharArray())
            {
                if (_isBreakWriting) { _isBreakWriting = false; break; }

                if (_currentDialog.hasSoundOnTyping)
                {
                    _currentDialog.soundType.ExecuteFeeling(true);
                }
                
                dialogueText.text += letter;
                yield return new WaitForSeconds(speed);
            }

            // The same end-of-message handling as the timed version; the last flag is read before
            // any auto skip changes it.
            var isLast = _lastDialog;
            var currentSentence = _currentDialog.dataDialog.ListMessage[_currentDialogIndex];
            if (currentSentence.autoSkip)
            {
                if (currentSentence.useDelayAutoSkip)
                {
                    Invoke(nameof(NextDialog), currentSentence.timeToAutoSkip);
                }
                else
                {
                    NextDialog();
                }
            }
            
            if (isLast)
            {
                GameLog.LogMessage("Complete Dialog", gameObject);
                if (actionFinishDialog != null)
                {
                    if (useDelayActionFinishDialog)
                    {
                        Invoke(nameof(ExecuteAction), delayTimeFinishAction);
                    }
                    else
                    {
                        ExecuteAction();
                    }
                }
            }
        }

        /// <summary>
        /// Clears both text fields before running the finish feel. Callers check that the feel is
        /// set.
        /// </summary>
        private void ExecuteAction()
        {
            actorText.text = "";
            dialogueText.text = "";
            actionFinishDialog.ExecuteFeeling(true);
        }

        /// <summary>
        /// Ends the typing effect and shows the full current message at once; the typing then ends
        /// as a fully typed message does.
        /// </summary>
        public void SkipTyping()
        {
            // Does nothing before the first message has started typing.
            if (_typingCoroutine == null)
                return;

            _isBreakWriting = true;
            // The loop only sees the flag after its current wait, so the end-of-message handling
            // comes up to one character delay later.
            dialogueText.text = _currentDialog.dataDialog.ListMessage[_currentDialogIndex].message;
        }
    }
}
