/*
 * A view that wraps a GameObject, binds no children and registers no events.
 */
using UnityEngine;
public class MiBaoFangView:BaseView {
    public MiBaoFangView(GameObject go):base(go) {
    }
    protected override void InitStatic() {
        
    }
}
