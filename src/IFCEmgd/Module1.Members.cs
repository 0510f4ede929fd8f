/*
 * Gives managed code direct access to native IFC data: the item tree, and the red-black trees and
 * wide strings that back four kinds of map and set, all reached by fixed byte offsets into raw
 * memory. The tree helpers share one node shape: BuyNode builds a node linked to the head
 * sentinel, InsertNode places it or frees it as a duplicate, FindNode looks a key up, and
 * DestroyTree frees the whole tree. A string holds up to 7 chars inline, and StringBuffer picks
 * the inline or heap buffer by capacity. The C++/CLI start-up members use one-shot flags, and the
 * exit lists run their callbacks in reverse order.
 */
using System;
using System.Runtime.InteropServices;

// Module1's IFC state, the STL internals of its trees and strings (Visual C++ 2010 x64 layouts) and
// the state and steps of the C++/CLI start-up.
internal partial class Module1
{
    internal static long globalIfcModel;

    internal unsafe static STRUCT__IFC__ITEM* baseIfcItem;

    /// <summary>
    /// Frees a sibling chain and everything under it. It recurses into each child list but walks
    /// siblings in a loop, so the stack depth follows the nesting depth and not the list length. A
    /// null argument does nothing.
    /// </summary>
    internal unsafe static void RemoveNestedIfcItem(STRUCT__IFC__ITEM* ifcItem)
    {
        while (ifcItem != null)
        {
            if (ifcItem->child != null)
            {
                RemoveNestedIfcItem(ifcItem->child);
            }
            // The next pointer must be read before the node is deleted, because the node's memory
            // is gone afterwards.
            STRUCT__IFC__ITEM* next = ifcItem->next;
            delete(ifcItem);
            ifcItem = next;
        }
    }

    // Tree nodes: +0 left, +8 parent, +16 right, +24 value, then colour and isnil.
    internal unsafe static TreeNod1._Node** Leftmost1(Tree1* p1)
    {
        // The tree keeps its head sentinel pointer at +8, and the head's left link points at the
        // smallest node, so this returns the address of the begin link, not a node.
        return LeftOf1((TreeNod1._Node*)*(long*)((byte*)p1 + 8));
    }

    internal unsafe static TreeNod2._Node** Leftmost2(Tree2* p1)
    {
        return LeftOf2((TreeNod2._Node*)*(long*)((byte*)p1 + 8));
    }

    internal unsafe static TreeNod3._Node** Leftmost3(Tree3* p1)
    {
        return LeftOf3((TreeNod3._Node*)*(long*)((byte*)p1 + 8));
    }

    internal unsafe static TreeNod4._Node** Leftmost4(Tree4* p1)
    {
        return LeftOf4((TreeNod4._Node*)*(long*)((byte*)p1 + 8));
    }

    internal unsafe static TreeNod1._Node** ParentOf1(TreeNod1._Node* _Pnode)
    {
        return (TreeNod1._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static TreeNod1._Node** RightOf1(TreeNod1._Node* _Pnode)
    {
        return (TreeNod1._Node**)((byte*)_Pnode + 16);
    }

    internal unsafe static sbyte* IsNilOf1(TreeNod1._Node* _Pnode)
    {
        // In a Map1 node the 48-byte value fills +24 to +72, so the colour byte sits at +72 and
        // isnil at +73.
        return (sbyte*)_Pnode + 73;
    }

    internal unsafe static NodeValue1* ValueOf1(TreeNod1._Node* _Pnode)
    {
        return (NodeValue1*)((byte*)_Pnode + 24);
    }

    internal unsafe static TreeNod2._Node** ParentOf2(TreeNod2._Node* _Pnode)
    {
        return (TreeNod2._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static TreeNod2._Node** RightOf2(TreeNod2._Node* _Pnode)
    {
        return (TreeNod2._Node**)((byte*)_Pnode + 16);
    }

    internal unsafe static sbyte* IsNilOf2(TreeNod2._Node* _Pnode)
    {
        // A Map2 node has a 16-byte value, which puts the colour at +40 and isnil at +41.
        return (sbyte*)_Pnode + 41;
    }

    internal unsafe static NodeValue2* ValueOf2(TreeNod2._Node* _Pnode)
    {
        return (NodeValue2*)((byte*)_Pnode + 24);
    }

    internal unsafe static TreeNod3._Node** ParentOf3(TreeNod3._Node* _Pnode)
    {
        return (TreeNod3._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static TreeNod3._Node** RightOf3(TreeNod3._Node* _Pnode)
    {
        return (TreeNod3._Node**)((byte*)_Pnode + 16);
    }

    internal unsafe static sbyte* IsNilOf3(TreeNod3._Node* _Pnode)
    {
        // Set nodes hold one 8-byte value, which puts the colour at +32 and isnil at +33.
        return (sbyte*)_Pnode + 33;
    }

    internal unsafe static TreeNod4._Node** ParentOf4(TreeNod4._Node* _Pnode)
    {
        return (TreeNod4._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static TreeNod4._Node** RightOf4(TreeNod4._Node* _Pnode)
    {
        return (TreeNod4._Node**)((byte*)_Pnode + 16);
    }

    internal unsafe static sbyte* IsNilOf4(TreeNod4._Node* _Pnode)
    {
        return (sbyte*)_Pnode + 33;
    }

    internal unsafe static TreeNod1._Node* NewNodes1(ulong _Count, long p1)
    {
        // Allocates room for _Count nodes as raw bytes, with no construction; p1 plays no part in
        // the size.
        return (TreeNod1._Node*)@new(_Count * (ulong)sizeof(TreeNod1._Node));
    }

    internal unsafe static TreeNod2._Node* NewNodes2(ulong _Count, long p1)
    {
        return (TreeNod2._Node*)@new(_Count * (ulong)sizeof(TreeNod2._Node));
    }

    internal unsafe static TreeNod3._Node* NewNodes3(ulong _Count, long p1)
    {
        return (TreeNod3._Node*)@new(_Count * (ulong)sizeof(TreeNod3._Node));
    }

    internal unsafe static TreeNod4._Node* NewNodes4(ulong _Count, long p1)
    {
        return (TreeNod4._Node*)@new(_Count * (ulong)sizeof(TreeNod4._Node));
    }

    internal unsafe static char* NewChars(ulong _Count, long p1)
    {
        // Each wchar_t is 2 bytes, so 16 chars ask for 32 bytes; the caller adds one char for the
        // terminator.
        return (char*)@new(_Count * 2uL);
    }

    internal unsafe static TreeNod1._Node* BuyNode1(TreeVal1* p1, Pair1* _Val)
    {
        // The head is read before allocating so that all three links of the new node can point at
        // the sentinel, which is what marks a node with no children and no parent yet.
        long head = *(long*)((byte*)p1 + 8);
        TreeNod1._Node* _Pnode = AllocateNode1((NodeAllocator1*)p1, 1uL);
        *(long*)LeftOf1(_Pnode) = head;
        *(long*)ParentOf1(_Pnode) = head;
        *(long*)RightOf1(_Pnode) = head;
        *((sbyte*)_Pnode + 72) = 0;
        *IsNilOf1(_Pnode) = 0;
        // The value is built last, after the links, colour byte and isnil flag are all set; Map1's
        // value takes over the pair's string.
        ConstructNodeValue1((ValueAllocator1*)p1, ValueOf1(_Pnode), _Val);
        return _Pnode;
    }

    internal unsafe static TreeNod2._Node* BuyNode2(TreeVal2* p1, Pair2* _Val)
    {
        long head = *(long*)((byte*)p1 + 8);
        TreeNod2._Node* _Pnode = AllocateNode2((NodeAllocator2*)p1, 1uL);
        *(long*)LeftOf2(_Pnode) = head;
        *(long*)ParentOf2(_Pnode) = head;
        *(long*)RightOf2(_Pnode) = head;
        *((sbyte*)_Pnode + 40) = 0;
        *IsNilOf2(_Pnode) = 0;
        ConstructNodeValue2((ValueAllocator2*)p1, ValueOf2(_Pnode), _Val);
        return _Pnode;
    }

    /// <summary>
    /// Does a unique-key insert. It walks from the root (the head's parent link) down to a nil
    /// child, remembering the last real node and which side to attach on. With _Leftish, equal keys
    /// go left; otherwise they go right. It then checks the in-order neighbour to reject a
    /// duplicate key. The result is an iterator plus a bool: true with the new node, or false with
    /// the node that already holds that key.
    /// </summary>
    internal unsafe static InsertResult1* InsertNode1(Tree1* p1, InsertResult1* __result, TreeNod1._Node* _Newnode, bool _Leftish)
    {
        TreeNod1._Node* head = (TreeNod1._Node*)*(long*)((byte*)p1 + 8);
        TreeNod1._Node* _Trynode = (TreeNod1._Node*)*(long*)ParentOf1(head);
        TreeNod1._Node* _Wherenode = head;
        bool _Addleft = true;
        while (*IsNilOf1(_Trynode) == 0)
        {
            _Wherenode = _Trynode;
            _Addleft = _Leftish ? !LessThan((LessLong*)p1, KeyOf1(_Trynode), KeyOf1(_Newnode)) : LessThan((LessLong*)p1, KeyOf1(_Newnode), KeyOf1(_Trynode));
            _Trynode = *(_Addleft ? LeftOf1(_Trynode) : RightOf1(_Trynode));
        }
        Iterator1 _Where;
        Iterator1 _Begin;
        InitIterator1(&_Where, _Wherenode, (TreeVal1*)p1);
        // Attaching left of the begin node means no smaller key exists, so there is nothing to
        // compare with and the key must be new.
        bool _Inserted = _Addleft && IteratorEquals1((ConstIterator1*)&_Where, (ConstIterator1*)TreeBegin1(p1, &_Begin));
        if (!_Inserted)
        {
            if (_Addleft)
            {
                // When attaching on the left, the node to compare with is the in-order
                // predecessor, not the attach point. Example: for keys {3, 8} with 8 as the attach
                // point on its left and a new key of 5, the predecessor is 3; since 3 < 5, the
                // insert goes ahead.
                DecrementIterator1(&_Where);
            }
            // The key is new only if the neighbour's key is strictly less. Example: tree {5},
            // inserting 5 without _Leftish goes right of 5; 5 < 5 is false, so it is a duplicate.
            _Inserted = LessThan((LessLong*)p1, KeyOf1(NodeOf1((RawIterator1*)&_Where)), KeyOf1(_Newnode));
        }
        if (!_Inserted)
        {
            // For a duplicate, the node built by BuyNode is torn down here, so the caller must not
            // free it again. _Where then names the existing entry.
            DestroyNodeValue1((ValueAllocator1*)p1, ValueOf1(_Newnode));
            DeallocateNode1((NodeAllocator1*)p1, _Newnode, 1uL);
            return MakeInsertResult1(__result, &_Where, &_Inserted);
        }
        *ParentOf1(_Newnode) = _Wherenode;
        // Inserting into an empty tree: the head's parent (root), left (leftmost) and right
        // (rightmost) links all become the new node.
        if (_Wherenode == head)
        {
            *ParentOf1(head) = _Newnode;
            *LeftOf1(head) = _Newnode;
            *RightOf1(head) = _Newnode;
        }
        else if (_Addleft)
        {
            *LeftOf1(_Wherenode) = _Newnode;
            // Keeps the head's leftmost link current when the new key is the smallest so far; the
            // rightmost link is kept the same way below.
            if (_Wherenode == *LeftOf1(head))
            {
                *LeftOf1(head) = _Newnode;
            }
        }
        else
        {
            *RightOf1(_Wherenode) = _Newnode;
            if (_Wherenode == *RightOf1(head))
            {
                *RightOf1(head) = _Newnode;
            }
        }
        *(long*)((byte*)p1 + 16) += 1;
        InitIterator1(&_Where, _Newnode, (TreeVal1*)p1);
        return MakeInsertResult1(__result, &_Where, &_Inserted);
    }

    internal unsafe static InsertResult2* InsertNode2(Tree2* p1, InsertResult2* __result, TreeNod2._Node* _Newnode, bool _Leftish)
    {
        TreeNod2._Node* head = (TreeNod2._Node*)*(long*)((byte*)p1 + 8);
        TreeNod2._Node* _Trynode = (TreeNod2._Node*)*(long*)ParentOf2(head);
        TreeNod2._Node* _Wherenode = head;
        bool _Addleft = true;
        while (*IsNilOf2(_Trynode) == 0)
        {
            _Wherenode = _Trynode;
            _Addleft = _Leftish ? !LessThan((LessLong*)p1, KeyOf2(_Trynode), KeyOf2(_Newnode)) : LessThan((LessLong*)p1, KeyOf2(_Newnode), KeyOf2(_Trynode));
            _Trynode = *(_Addleft ? LeftOf2(_Trynode) : RightOf2(_Trynode));
        }
        Iterator2 _Where;
        Iterator2 _Begin;
        InitIterator2(&_Where, _Wherenode, (TreeVal2*)p1);
        bool _Inserted = _Addleft && IteratorEquals2((ConstIterator2*)&_Where, (ConstIterator2*)TreeBegin2(p1, &_Begin));
        if (!_Inserted)
        {
            if (_Addleft)
            {
                DecrementIterator2(&_Where);
            }
            _Inserted = LessThan((LessLong*)p1, KeyOf2(NodeOf2((RawIterator2*)&_Where)), KeyOf2(_Newnode));
        }
        if (!_Inserted)
        {
            DestroyNodeValue2((ValueAllocator2*)p1, ValueOf2(_Newnode));
            DeallocateNode2((NodeAllocator2*)p1, _Newnode, 1uL);
            return MakeInsertResult2(__result, &_Where, &_Inserted);
        }
        *ParentOf2(_Newnode) = _Wherenode;
        if (_Wherenode == head)
        {
            *ParentOf2(head) = _Newnode;
            *LeftOf2(head) = _Newnode;
            *RightOf2(head) = _Newnode;
        }
        else if (_Addleft)
        {
            *LeftOf2(_Wherenode) = _Newnode;
            if (_Wherenode == *LeftOf2(head))
            {
                *LeftOf2(head) = _Newnode;
            }
        }
        else
        {
            *RightOf2(_Wherenode) = _Newnode;
            if (_Wherenode == *RightOf2(head))
            {
                *RightOf2(head) = _Newnode;
            }
        }
        *(long*)((byte*)p1 + 16) += 1;
        InitIterator2(&_Where, _Newnode, (TreeVal2*)p1);
        return MakeInsertResult2(__result, &_Where, &_Inserted);
    }

    /// <summary>
    /// Works as a lower bound: it moves right past keys smaller than the target and records each
    /// node it moves left from. The final check returns the head sentinel (the end value) when no
    /// key is greater than or equal to the target, or when the found key is greater than the
    /// target. Example: keys {2, 6}, looking up 4, lands on 6; 4 &lt; 6, so the result is the head.
    /// </summary>
    internal unsafe static TreeNod1._Node* FindNode1(Tree1* p1, long* _Keyval)
    {
        TreeNod1._Node* head = (TreeNod1._Node*)*(long*)((byte*)p1 + 8);
        TreeNod1._Node* _Wherenode = head;
        TreeNod1._Node* _Pnode = *ParentOf1(head);
        while (*IsNilOf1(_Pnode) == 0)
        {
            if (LessThan((LessLong*)p1, KeyOf1(_Pnode), _Keyval))
            {
                _Pnode = *RightOf1(_Pnode);
            }
            else
            {
                _Wherenode = _Pnode;
                _Pnode = *LeftOf1(_Pnode);
            }
        }
        if (_Wherenode == head || LessThan((LessLong*)p1, _Keyval, KeyOf1(_Wherenode)))
        {
            return head;
        }
        return _Wherenode;
    }

    // Destroy a whole tree: each leaf in turn is cut from its parent and freed, then the head.
    internal unsafe static void DestroyTree1(Tree1* p1)
    {
        TreeNod1._Node* head = (TreeNod1._Node*)*(long*)((byte*)p1 + 8);
        TreeNod1._Node* _Pnode = *ParentOf1(head);
        while (*IsNilOf1(_Pnode) == 0)
        {
            // Goes down to a leaf, trying the left child first, so children are always freed
            // before their parent and no stack is needed.
            if (*IsNilOf1(*LeftOf1(_Pnode)) == 0)
            {
                _Pnode = *LeftOf1(_Pnode);
            }
            else if (*IsNilOf1(*RightOf1(_Pnode)) == 0)
            {
                _Pnode = *RightOf1(_Pnode);
            }
            else
            {
                // Pointing the parent's link back at the head makes the parent look childless next
                // time round, so it is freed once its other side is gone. An empty tree skips the
                // loop and frees only the head.
                TreeNod1._Node* _Parent = *ParentOf1(_Pnode);
                *(*LeftOf1(_Parent) == _Pnode ? LeftOf1(_Parent) : RightOf1(_Parent)) = head;
                DestroyNodeValue1((ValueAllocator1*)p1, ValueOf1(_Pnode));
                DeallocateNode1((NodeAllocator1*)p1, _Pnode, 1uL);
                _Pnode = _Parent;
            }
        }
        DeallocateNode1((NodeAllocator1*)p1, head, 1uL);
    }

    internal unsafe static void DestroyTree2(Tree2* p1)
    {
        TreeNod2._Node* head = (TreeNod2._Node*)*(long*)((byte*)p1 + 8);
        TreeNod2._Node* _Pnode = *ParentOf2(head);
        while (*IsNilOf2(_Pnode) == 0)
        {
            if (*IsNilOf2(*LeftOf2(_Pnode)) == 0)
            {
                _Pnode = *LeftOf2(_Pnode);
            }
            else if (*IsNilOf2(*RightOf2(_Pnode)) == 0)
            {
                _Pnode = *RightOf2(_Pnode);
            }
            else
            {
                TreeNod2._Node* _Parent = *ParentOf2(_Pnode);
                *(*LeftOf2(_Parent) == _Pnode ? LeftOf2(_Parent) : RightOf2(_Parent)) = head;
                DestroyNodeValue2((ValueAllocator2*)p1, ValueOf2(_Pnode));
                DeallocateNode2((NodeAllocator2*)p1, _Pnode, 1uL);
                _Pnode = _Parent;
            }
        }
        DeallocateNode2((NodeAllocator2*)p1, head, 1uL);
    }

    internal unsafe static void DestroyTree3(Tree3* p1)
    {
        TreeNod3._Node* head = (TreeNod3._Node*)*(long*)((byte*)p1 + 8);
        TreeNod3._Node* _Pnode = *ParentOf3(head);
        while (*IsNilOf3(_Pnode) == 0)
        {
            if (*IsNilOf3(*LeftOf3(_Pnode)) == 0)
            {
                _Pnode = *LeftOf3(_Pnode);
            }
            else if (*IsNilOf3(*RightOf3(_Pnode)) == 0)
            {
                _Pnode = *RightOf3(_Pnode);
            }
            else
            {
                TreeNod3._Node* _Parent = *ParentOf3(_Pnode);
                *(*LeftOf3(_Parent) == _Pnode ? LeftOf3(_Parent) : RightOf3(_Parent)) = head;
                // The set stores an item pointer as its value; only that stored value is destroyed
                // here, not the item it points to.
                DestroyItemValue((ValueAllocator3*)p1, (STRUCT__IFC__ITEM**)((byte*)_Pnode + 24));
                DeallocateNode3((NodeAllocator3*)p1, _Pnode, 1uL);
                _Pnode = _Parent;
            }
        }
        DeallocateNode3((NodeAllocator3*)p1, head, 1uL);
    }

    internal unsafe static void DestroyTree4(Tree4* p1)
    {
        TreeNod4._Node* head = (TreeNod4._Node*)*(long*)((byte*)p1 + 8);
        TreeNod4._Node* _Pnode = *ParentOf4(head);
        while (*IsNilOf4(_Pnode) == 0)
        {
            if (*IsNilOf4(*LeftOf4(_Pnode)) == 0)
            {
                _Pnode = *LeftOf4(_Pnode);
            }
            else if (*IsNilOf4(*RightOf4(_Pnode)) == 0)
            {
                _Pnode = *RightOf4(_Pnode);
            }
            else
            {
                TreeNod4._Node* _Parent = *ParentOf4(_Pnode);
                *(*LeftOf4(_Parent) == _Pnode ? LeftOf4(_Parent) : RightOf4(_Parent)) = head;
                DestroyLongValue((ValueAllocator4*)p1, (long*)((byte*)_Pnode + 24));
                DeallocateNode4((NodeAllocator4*)p1, _Pnode, 1uL);
                _Pnode = _Parent;
            }
        }
        DeallocateNode4((NodeAllocator4*)p1, head, 1uL);
    }

    // Pairs: pair<long, wstring> has its key at +0 and its wstring at +8; the wstring's capacity is at +40.
    internal unsafe static PairBase1* InitPairBase1(PairBase1* p1, long* _Val1, char** _Val2)
    {
        *(long*)p1 = *_Val1;
        *(long*)((byte*)p1 + 40) = 7L;
        DestroyPairBase1(p1);
        ConstructString((wstring*)((byte*)p1 + 8), *_Val2);
        return p1;
    }

    /// <summary>
    /// The item pointer is stored as it is, so the pair and the caller share one item and neither
    /// owns it through this pair.
    /// </summary>
    internal unsafe static PairBase2* InitPairBase2(PairBase2* p1, long* _Val1, STRUCT__IFC__ITEM** _Val2)
    {
        *(long*)p1 = *_Val1;
        *(long*)((byte*)p1 + 8) = (long)*_Val2;
        return p1;
    }

    /// <summary>
    /// Fills an 8-byte node pointer at +0 and a bool at +8; the bytes between them are left
    /// untouched.
    /// </summary>
    internal unsafe static InsertResultBase1* InitInsertResultBase1(InsertResultBase1* p1, Iterator1* _Val1, bool* _Val2)
    {
        *(long*)p1 = *(long*)_Val1;
        *(bool*)((byte*)p1 + 8) = *_Val2;
        return p1;
    }

    internal unsafe static InsertResultBase1* ForwardInsertResultBase1(InsertResultBase1* p1, Iterator1* _Val1, bool* _Val2)
    {
        return InitInsertResultBase1(p1, _Val1, _Val2);
    }

    internal unsafe static InsertResultBase2* InitInsertResultBase2(InsertResultBase2* p1, Iterator2* _Val1, bool* _Val2)
    {
        *(long*)p1 = *(long*)_Val1;
        *(bool*)((byte*)p1 + 8) = *_Val2;
        return p1;
    }

    internal unsafe static InsertResultBase2* ForwardInsertResultBase2(InsertResultBase2* p1, Iterator2* _Val1, bool* _Val2)
    {
        return InitInsertResultBase2(p1, _Val1, _Val2);
    }

    // The node value takes the pair's wstring over; the pair is left holding an empty one.
    internal unsafe static void ConstructValue1(ValueAllocator1* p1, NodeValue1* _Pdest, Pair1* _Src)
    {
        *_Pdest = *(NodeValue1*)_Src;
        *(long*)((byte*)_Src + 40) = 7L;
        DestroyPairBase1((PairBase1*)_Src);
    }

    internal unsafe static void ConstructValue2(ValueAllocator2* p1, NodeValue2* _Pdest, Pair2* _Src)
    {
        *_Pdest = *(NodeValue2*)_Src;
    }

    internal unsafe static void DestroyPairBase1(PairBase1* p1)
    {
        DestroyNodeValueBase1((NodeValueBase1*)p1);
    }

    /// <summary>
    /// Frees the string's heap buffer when the capacity is 8 or more, then leaves it as an empty
    /// inline string: capacity 7, size 0, first char NUL. The string can therefore be destroyed
    /// again or reused.
    /// </summary>
    internal unsafe static void DestroyNodeValueBase1(NodeValueBase1* p1)
    {
        wstring* str = (wstring*)((byte*)p1 + 8);
        ulong _Res = *(ulong*)((byte*)str + 32);
        if (8uL <= _Res)
        {
            // The allocation held capacity plus one chars for the terminator; for example,
            // capacity 15 frees 16 chars.
            DeallocateChars((CharAllocator*)str, StringBuffer(str), _Res + 1);
        }
        *(long*)((byte*)str + 32) = 7L;
        *(long*)((byte*)str + 24) = 0L;
        *(char*)((byte*)str + 8) = '\0';
    }

    // wstring: +8 inline buffer of 8 chars or the heap pointer, +24 size, +32 capacity.
    internal unsafe static wstring* Assign(wstring* p1, char* _Ptr, ulong _Count)
    {
        // The buffer only grows when the current capacity is too small; otherwise the text is
        // copied into the existing buffer, whether inline or on the heap.
        ulong _Res = *(ulong*)((byte*)p1 + 32);
        if (_Res < _Count)
        {
            // The new capacity is rounded up to a multiple of 8 minus 1, plus room for a
            // terminator. Example: _Count 10 gives 10 | 7 = 15, so 16 chars are allocated and the
            // capacity becomes 15.
            char* _Buf = AllocateChars((CharAllocator*)p1, (_Count | 7uL) + 1);
            if (8uL <= _Res)
            {
                // The old buffer is freed only when it was on the heap, and this happens after the
                // new one is allocated.
                DeallocateChars((CharAllocator*)p1, StringBuffer(p1), _Res + 1);
            }
            *(long*)((byte*)p1 + 8) = (long)_Buf;
            *(ulong*)((byte*)p1 + 32) = _Count | 7uL;
        }
        CopyWideChars(StringBuffer(p1), _Ptr, _Count);
        *(ulong*)((byte*)p1 + 24) = _Count;
        StringBuffer(p1)[_Count] = '\0';
        return p1;
    }

    internal unsafe static wstring* Assign(wstring* p1, wstring* _Right, ulong _Roff, ulong _Count)
    {
        // Caps _Count to the chars left after _Roff. Example: size 10, _Roff 3 and _Count npos
        // copy 7 chars.
        ulong _Num = *(ulong*)((byte*)_Right + 24) - _Roff;
        if (_Num < _Count)
        {
            _Count = _Num;
        }
        return Assign(p1, StringBuffer(_Right) + _Roff, _Count);
    }

    internal unsafe static char* StringBuffer(wstring* p1)
    {
        // A capacity of 8 or more means +8 holds a heap pointer; below that, the text sits in the
        // 16 bytes at +8 itself, 7 chars plus a terminator.
        if (8uL <= *(ulong*)((byte*)p1 + 32))
        {
            return (char*)*(long*)((byte*)p1 + 8);
        }
        return (char*)((byte*)p1 + 8);
    }

    internal unsafe static char* StringText(wstring* p1)
    {
        return StringBuffer(p1);
    }

    internal unsafe static ulong StringLength(char* _Ptr)
    {
        ulong _Count = 0uL;
        while (_Ptr[_Count] != '\0')
        {
            _Count++;
        }
        return _Count;
    }

    internal static ulong npos = ulong.MaxValue;

    internal unsafe static int wmemcmp(char* _S1, char* _S2, ulong _N)
    {
        for (ulong i = 0uL; i < _N; i++)
        {
            if (_S1[i] != _S2[i])
            {
                // Chars compare as unsigned 16-bit values, and the result is only ever -1, 0 or 1,
                // decided by the first position that differs.
                return (_S1[i] < _S2[i]) ? -1 : 1;
            }
        }
        return 0;
    }

    internal unsafe static char* wmemcpy(char* _S1, char* _S2, ulong _N)
    {
        for (ulong i = 0uL; i < _N; i++)
        {
            // Copies forward one char at a time, _N chars and no terminator.
            _S1[i] = _S2[i];
        }
        return _S1;
    }

    // C++/CLI start-up and exit.
    internal static int appDomainCount;

    internal static bool initializedPerProcess;

    internal static bool initializedNative;

    internal static bool initializedNativeFromModule;

    internal static bool loadInProgress;

    internal unsafe static delegate*<void>* __onexitbegin_m;

    internal unsafe static delegate*<void>* __onexitend_m;

    internal static ulong __exit_list_size_m;

    internal static uint __native_dllmain_reason = uint.MaxValue;

    internal static uint __native_vcclrit_reason = uint.MaxValue;

    internal static __enative_startup_state __native_startup_state;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasPerProcess()
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasNative()
    {
        return false;
    }

    /// <summary>
    /// The flag makes this a one-time call: _initatexit_m runs at most once, however often this is
    /// called.
    /// </summary>
    internal static void InitializePerProcess()
    {
        if (!initializedPerProcess)
        {
            _initatexit_m();
            initializedPerProcess = true;
        }
    }

    internal unsafe static void InitializeModule(LanguageSupport* _This)
    {
        // The order is: set up the default domain, prepare the per-domain exit list, mark the
        // handler as registered, then install the uninitializer.
        InitializeDefaultAppDomain(_This);
        _initatexit_app_domain();
        handlerRegistered = 1;
        InitializeUninitializer(_This);
    }

    internal unsafe static void UninitializeDefaultDomain()
    {
        if (initializedPerProcess || initializedNative)
        {
            // Exit callbacks run only if a start-up step set one of the flags; otherwise this call
            // does nothing.
            RunExitCallbacks(null);
        }
    }

    internal unsafe static void AllocateCookieHandle(object value)
    {
        // The GCHandle keeps the value alive and is stored as a raw pointer until FreeCookieHandle
        // releases it.
        cookieHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal unsafe static object CookieTarget()
    {
        if (cookieHandle == null)
        {
            return null;
        }
        return GCHandle.FromIntPtr(new IntPtr(cookieHandle)).Target;
    }

    internal unsafe static void FreeCookieHandle()
    {
        if (cookieHandle != null)
        {
            GCHandle.FromIntPtr(new IntPtr(cookieHandle)).Free();
            // The pointer is cleared after Free, so a second call does nothing and CookieTarget
            // returns null.
            cookieHandle = null;
        }
    }

    internal unsafe static void _exit_callback()
    {
        if (__onexitbegin_m == null)
        {
            return;
        }
        // Both ends of the list are stored encoded with the Windows pointer encoding and must be
        // decoded before use, and so must each entry.
        delegate*<void>* begin = (delegate*<void>*)DecodePointer(__onexitbegin_m);
        delegate*<void>* end = (delegate*<void>*)DecodePointer(__onexitend_m);
        // Walks from the end back to the start, so the last callback registered runs first; null
        // entries are skipped.
        while (--end >= begin)
        {
            delegate*<void> func = (delegate*<void>)DecodePointer(*end);
            if (func != null)
            {
                func();
            }
        }
        // After all callbacks have run, the list block is freed and both ends and the size are
        // reset, so a later call finds nothing to run.
        Marshal.FreeHGlobal(new IntPtr(begin));
        __onexitbegin_m = __onexitend_m = null;
        __exit_list_size_m = 0uL;
    }

    internal unsafe static void _app_exit_callback()
    {
        if (__onexitbegin_app_domain == null)
        {
            return;
        }
        delegate*<void>* begin = (delegate*<void>*)DecodePointer(__onexitbegin_app_domain);
        delegate*<void>* end = (delegate*<void>*)DecodePointer(__onexitend_app_domain);
        while (--end >= begin)
        {
            delegate*<void> func = (delegate*<void>)DecodePointer(*end);
            if (func != null)
            {
                func();
            }
        }
        Marshal.FreeHGlobal(new IntPtr(begin));
        __onexitbegin_app_domain = __onexitend_app_domain = null;
        __exit_list_size_app_domain = 0uL;
    }
}
