using UnityEngine;

namespace Assets.Main.Common.src.MonoBehaviours
{
    public class PoolableGameObject : MonoBehaviour
    {
        public string _itemType{get; private set;}

        public void _init(string itemType)
        {
            _itemType = itemType;
        }

        public virtual void _destroy()
        {
            if((bool)Framework.GameObjectPool.Instance) 
            {
                Framework.GameObjectPool.Instance._push(this);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        
    }
}
