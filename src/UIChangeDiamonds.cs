/*
 * A panel that adds nothing to UIBase's default hooks and close button.
 */
using UnityEngine;

public class UIChangeDiamonds : UIBase {
}
