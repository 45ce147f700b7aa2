/*
 * Shows numbered markers fanned out in an arc. addNumber clones the template for each number, and
 * updateNumberPosition eases every marker toward its slot; the slots shift as the count grows.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Game.BattleTable.UI
{
    public class SelectionTarget : MonoBehaviour
    {


        [SerializeField]
        private float maxDegrees = 180;
        [SerializeField]
        private float radius = 1;

        [SerializeField]
        private TextMeshPro numberTemplate;
        [SerializeField]
        private Transform numberRoot;

        [SerializeField]
        private List<TextMeshPro> numbers;

        public void addNumber(int number)
        {
            var text = Instantiate(numberTemplate.gameObject, numberRoot).GetComponent<TextMeshPro>();
            text.gameObject.SetActive(true);
            text.text = number.ToString();
            numbers.Add(text);
        }

        /// <summary>
        /// Each call moves a marker 10% of its remaining distance, whatever deltaTime is, so the
        /// speed depends on how often this is called.
        /// </summary>
        public void updateNumberPosition(float deltaTime)
        {
            for (int i = 0; i < numbers.Count; i++)
            {
                var text = numbers[i];
                var targetPos = getTargetPosition(i);
                var pos = text.transform.localPosition;
                pos = pos * 0.9f + targetPos * 0.1f;
                text.transform.localPosition = pos;
            }
        }
        /// <summary>
        /// Spreads n markers evenly about local +Z in the XZ plane, with a step of
        /// maxDegrees/(n+1). With 180 degrees and 3 markers the step is 45, so indexes 0, 1 and 2
        /// sit at -45, 0 and 45 degrees, each radius units from the root.
        /// </summary>
        private Vector3 getTargetPosition(int index)
        {
            var count = numbers.Count;
            var slots = count + 1;
            var degrees = maxDegrees / slots * (index - (count - 1) * 0.5f);
            var rad = Mathf.Deg2Rad * degrees;
            var dir = new Vector3(Mathf.Sin(rad), 0, Mathf.Cos(rad));
            return dir * radius;
        }
    }
}
