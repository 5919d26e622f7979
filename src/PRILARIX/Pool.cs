/*
 * Keeps a growable pool of Node instances cloned from the prefab reference, in which list slots 0
 * through parameter.index hold the active nodes and later slots are idle. Create reuses the next
 * idle slot or instantiates a new one, and Destroy moves a released node behind the active range.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PRILARIX
{
		public class Pool : MonoBehaviour			
		{				
				protected struct Parameter
				{						
						public int capacity;
						public int count;
						public int index;
				}
				
				protected Parameter parameter;
				[Header("references")]

				[SerializeField]
				protected GameObject reference;
				
				protected List<Node> elements = new List<Node>();


				public Pool()
				{
						parameter.count = 0;
						// index starts at -1 so that the first Create moves it to slot 0.
						parameter.index = -1;
						parameter.capacity = 0;
				}

				public void Start()
				{
				}

				public Node Create()
				{
						parameter.index++;
						parameter.count++;
						// Example: with capacity 2 and index 1, Create raises index to 2, which
						// equals capacity, so one new instance is appended at slot 2.
						if (parameter.index >= parameter.capacity)
						{
								CreateElement();
						}
						return Element().Create(true);
				}

				public void CreateElement()
				{
						GameObject obj = GameObject.Instantiate(this.reference);
						Node element = obj.GetComponent<Node>();

						this.elements.Add(element);

						element.index = parameter.capacity;
						element.state.pool = true;
						element.pool = this;

						parameter.capacity++;
				}

				public void Destroy(int index)
				{
						if (parameter.index >= 0)
						{
								// Swapping the released node with the last active one keeps the
								// active nodes contiguous, and both nodes then get their index
								// fields rewritten to match their new slots.
								this.Swap(index, this.parameter.index);

								Element(index).index = index;
								Element(parameter.index).index = parameter.index;

								parameter.count--;
								parameter.index--;
						}
				}

				public void DestroyElement()
				{}

				public void Clear()
				{						
						foreach (Node it in elements) 
						{
								if (it.state.create)
								{						
										it.state.pool = false;
										it.Destroy(true);
										it.state.pool = true;
										parameter.index--;
								}
						}
						parameter.count = 0;
				}

				public int Count()
				{
						return parameter.count;
				}				


				public Node Element()
				{
						return Element(parameter.index);
				}

				public Node Element(int index)
				{
						return elements[index];
				}

				public List<Node> GetElements() 
				{
						return this.elements;
				}

				protected void Swap(int index1, int index2)
				{
						Node swap = elements[index1];
						elements[index1] = elements[index2];
						elements[index2] = swap;						
				}
				

		}
}
