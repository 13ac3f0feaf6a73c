/*
 * Wraps a button in a Promises promise: a click listener resolves the deferred with the button,
 * and the deferred's promise is returned to the caller.
 */
using UnityEngine.UI;

namespace fenladex.util {
	public class ButtonPromise
	{
		public ButtonPromise ()
		{
		}
		
		public static Promises.Promise<Button> Promise(Button button){
			Promises.Deferred<Button> def =  new Promises.Deferred<Button>();
			button.onClick.AddListener(() => {def.Resolve(button);} );
			return def.Promise();
		}
	}
}
