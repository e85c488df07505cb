/*
 * Runs a stack of forms in which only the last entry gets Pro each frame. Every stack change is
 * deferred into queue_, so a form can push or pop itself while its own Pro is running.
 */
using System;
using System.Collections.Generic;
using bririlin.unity.ui;

namespace form
{
	/// <summary>
	/// フォームのスタック. 0番目が現在のフォーム(ゲーム画面、レース)で、その上にサブフォームが積まれる.
	/// Push, Pop and ChangeCurrentForm are queued and applied after the top form's Pro, in order.
	/// </summary>
	public class FormManager
	{
		public readonly List<MyFormBase> forms_ = new List<MyFormBase>();
		readonly List<Action> queue_ = new List<Action>();

		public void Push(MyFormBase f) { queue_.Add(() => forms_.Add(f)); }
		public void Pop(MyFormBase f) { queue_.Add(() => forms_.Remove(f)); }
		public bool ChangeCurrentForm(MyFormBase f, bool b = false)
		{
			queue_.Add(() => {
				forms_.Clear();
				forms_.Add(f);
			});
			return true;
		}
		/// <summary>
		/// Needs at least one form, because an empty stack makes the index -1.
		/// </summary>
		public MyFormBase GetTop() { return forms_[forms_.Count - 1]; }

		/// <summary>一番上のフォームを処理して溜まった切り替えを行い、新しく一番上になったフォームを初期化する.</summary>
		public void Frame()
		{
			MyFormBase top = GetTop();
			top.Pro();
			top.loopCounter_++;
			Apply();
		}
		/// <summary>溜まった切り替えを順に行い、一番上のフォームが初めてなら初期化する.</summary>
		public void Apply()
		{
			while (0 < queue_.Count) {
				Action a = queue_[0];
				queue_.RemoveAt(0);
				a();
				// Init runs only once the queue is empty, so after a chain such as Pop then Push
				// only the final top form is initialised, and inited_ makes that happen once.
				if (queue_.Count == 0 && !GetTop().inited_) {
					GetTop().inited_ = true;
					GetTop().Init();
				}
			}
		}
		/// <summary>初期化済みのフォームを下から描く. タッチは一番上のフォームのものだけ残す.</summary>
		public void Draw(Graphics g)
		{
			g.Clear();
			foreach (MyFormBase f in forms_) {
				if (!f.inited_) { continue; }
				// Touches are cleared before each form, so only the last drawn form's areas stay
				// registered.
				g.touches_.Clear();
				g.SetOrigin(0, 0);
				f.Draw(g);
			}
		}
	}
}
