/*
 * Implements a circular doubly linked list: the head's Prev is the last node and the last node's
 * Next is the head, so every walk stops when it comes back to its start. LoopLink keeps count in
 * step on each add and remove, and recounts by walking the ring only when Head is assigned.
 * Indexing and GetItem walk forward from the head, and enumeration yields nodes rather than
 * values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// A node built with the zero- or one-argument constructor is linked to nothing; LoopLink sets the
/// links to keep the ring closed.
/// </summary>
public class LoopLinkNode<T>
{
    // The value contained in ths node
    private T val;

    // The reference to the next node in the list (doubly-linked)
    private LoopLinkNode<T> next;

    // The preivous node in the link list
    private LoopLinkNode<T> prev;

    // Constructors
    public LoopLinkNode()
    {
        val = default(T);
        next = null;
        prev = null;
    }
    public LoopLinkNode(T data)
    {
        val = data;
        next = null;
        prev = null;
    }
    public LoopLinkNode(T data, LoopLinkNode<T> item, LoopLinkNode<T> item2)
    {
        val = data;
        next = item;
        prev = item2;
    }
    public T Value
    {
        get
        {
            return val;
        }
        set
        {
            val = value;
        }
    }
    public LoopLinkNode<T> Next
    {
        get
        {
            return next;
        }
        set
        {
            next = value;
        }
    }
    public LoopLinkNode<T> Prev
    {
        get
        {
            return prev;
        }
        set
        {
            prev = value;
        }
    } 
}

/// <summary>
/// foreach over this list yields LoopLinkNode&lt;T&gt; objects, so loop variables must be typed as
/// nodes, not as T.
/// </summary>
public class LoopLink<T>:IEnumerable
{
  
    // 链表长度
    int count;
    // link head node
    LoopLinkNode<T> head;

    public LoopLink()
    {
        count = 0;
        head = null;
    }

    /// <summary>
    /// The given node becomes a one-element ring, linked to itself both ways.
    /// </summary>
    public LoopLink(LoopLinkNode<T> head)
    {
        this.head = head;
        this.head.Next = this.head;
        this.head.Prev = this.head;
        count = 1;
    }
    /// <summary>
    /// On an empty list head is null, so reading Last throws NullReferenceException.
    /// </summary>
    public LoopLinkNode<T> Last
    {
        get
        {
            return head.Prev;
        }
    }

    public LoopLinkNode<T> Head
    {
        get
        {
            return head;
        }
        set
        {
             head = value;
            // CalLength walks Next until it reaches the new head again, so the assigned node must
            // already sit in a closed ring.
            count  = CalLength();
        }
    }

    public LoopLinkNode<T> this[int index]
    {
        get
        {
            if (IsEmpty())
            {
                throw new Exception("链表为空");
            }
            if (index < 0 || index > Count - 1)
            {
                throw new Exception("索引超出链表长度");
            }

            // Walks index steps from head; index 2 returns head.Next.Next.
            LoopLinkNode<T> targetNode = head;
            for (int i = 0; i < index; i++)
            {
                targetNode = targetNode.Next;
            }
            return targetNode;
        }
        set
        {
            if (IsEmpty())
            {
                throw new Exception("链表为空");
            }
            if (index < 0 || index > Count - 1)
            {
                throw new Exception("索引超出链表长度");
            }

            LoopLinkNode<T> targetNode = head;
            for (int i = 0; i < index; i++)
            {
                targetNode = targetNode.Next;
            }
            // Copies the value and both links of the given node into the node at that position;
            // the given node is not placed in the ring and the neighbours' links stay as they
            // were.
            targetNode.Value = value.Value;
            targetNode.Next = value.Next;
            targetNode.Prev = value.Prev;
            
        }
    }

    // LinkList模板的实用方法函数定义
    private int CalLength()
    {
        if (IsEmpty())
        {
            //为空直接返回
            return 0;
        }
        // A single self-linked node never enters the loop and counts as 1.
        int length = 1;
        LoopLinkNode<T> tempNode = head;
        //获取头结点
        while (tempNode.Next != head)
        {
            tempNode = tempNode.Next;
            length++;
        }
        return length;
    }

    public int Count
    {
        get
        {
            return count;
        }
    }

    public void Clear()
    {//清空该链表
        // The nodes stay linked to each other but are no longer reachable from this list.
        head = null;
        count = 0;
    }

    public bool IsEmpty()
    {
        if (head == null)
        {
            return true;
        }
        return false;
    }

    public bool IsFull()
    {
        return false;
    }
    #region 链表插入元素

    public void AddFirst(T item)
    {
        if (IsEmpty())
        {
            head = new LoopLinkNode<T>(item);
            head.Next = head;
            head.Prev = head;
            count = 1;
        }
        else
        {
            LoopLinkNode<T> newHead = new LoopLinkNode<T>(item);
            LoopLinkNode<T> tempNode = head;
            newHead.Next = tempNode;
            // Last is head.Prev, so it must be read here and on the next line before tempNode.Prev
            // is changed to the new node.
            newHead.Prev = Last;
            Last.Next = newHead;
            tempNode.Prev = newHead;
            head = newHead;
            
          
            count++;

        }
    }

    public void AddLast(T item)
    {

        if (IsEmpty())
        {
            head = new LoopLinkNode<T>(item);
            head.Next = head;
            head.Prev = head;
            count = 1;
        }
        else
        {
            LoopLinkNode<T> newNode = new LoopLinkNode<T>(item);
            LoopLinkNode<T> tempNode = head;
            newNode.Next = tempNode;
            // Same splice as AddFirst but head is unchanged, so the new node becomes Last.
            newNode.Prev = Last;
            Last.Next = newNode;
            tempNode.Prev = newNode;
           
            count++;

        }
    }

    public void AddAfter(LoopLinkNode<T> cur, T item)
    {
        LoopLinkNode<T> newNode = new LoopLinkNode<T>(item);
        // cur must already be in this list; when cur is Last the new node lands before head and
        // becomes the new Last.
        newNode.Next = cur.Next;
        newNode.Prev = cur;


        cur.Next = newNode;
        newNode.Next.Prev = newNode;

        count++;
    }

    public void AddBefore(LoopLinkNode<T> cur, T item)
    {
        // Going through AddFirst makes the new node the head; a plain splice before head would
        // leave it at the end of the ring.
        if (cur == head)
        {
            AddFirst(item);
        }
        else
        {
            LoopLinkNode<T> newNode = new LoopLinkNode<T>(item);
            newNode.Next = cur;
            newNode.Prev = cur.Prev;

            cur.Prev = newNode;
            newNode.Prev.Next = newNode;

            count++;
        }
    }

    public void Remove(LoopLinkNode<T> cur)
    {
        // With one node only the head itself can be removed; any other node raises an exception.
        if (count == 1)
        {
            if (cur != head)
            {
                throw new Exception("非该链表元素");
            }
            else
            {
                head = null;
                count = 0;
            }
        }
        else
        {
            cur.Prev.Next = cur.Next;
            cur.Next.Prev = cur.Prev;

            // Moving head forward keeps the list reachable when the head node is removed; the
            // removed node keeps its old links.
            if (cur == head)
                head = cur.Next;
            count--;
        }
    }
    #endregion
    #region 链表查找元素

    public T GetItem(int index)
    {
        // On an empty list Count - 1 is -1, so every index fails this check.
        if (index < 0 || index > Count - 1)
        {
            throw new Exception("索引超出链表长度");
        }
        else
        {
            LoopLinkNode<T> targetNode = head;
            for (int i = 0; i < index; i++)
            {
                targetNode = targetNode.Next;
            }
            return targetNode.Value;
        }

    }

    public LoopLinkNode<T> Find(T value)
    {
        if (IsEmpty())
        {
            return null;
        }
        else
        {
            LoopLinkNode<T> tempNode = head;
            while (tempNode.Next != head)
            {
                // Equals is called on the stored value, so a null value of a reference type throws
                // NullReferenceException.
                if (tempNode.Value.Equals(value))
                {
                    return tempNode;
                }
                tempNode = tempNode.Next;
            }
            // The loop stops on the last node without testing it, so it is checked here; the first
            // match from head wins.
            if (tempNode.Value.Equals(value))
            {
                return tempNode;
            }
            return null;
        }
    }
    public LoopLinkNode<T> FindLast(T value)
    {
        if (IsEmpty())
        {
            return null;
        }
        else
        {
            // Scans backward from Last and ends on head, tested after the loop, so the match
            // nearest the end is returned.
            LoopLinkNode<T> tempNode = Last;
            while (tempNode.Prev != Last)
            {
                if (tempNode.Value.Equals(value))
                {
                    return tempNode;
                }
                tempNode = tempNode.Prev;
            }
            if (tempNode.Value.Equals(value))
            {
                return tempNode;
            }
            return null;
        }
    }

    public IEnumerator GetEnumerator()
    {
        if (!IsEmpty())
        {
            LoopLinkNode<T> node = head;

            // Each node is yielded once, head first; the last node comes after the loop because
            // the loop stops when node.Next is head.
            while (node.Next != head)
            {
                yield return node;
                node = node.Next;
            }
            yield return node;
        }
    }
    #endregion
    #region 链表打印元素
    public void PrintContent()
    {
        // Logs the tracked count beside a fresh walk so the two can be compared, then prints
        // values forward and backward; it expects a non-empty list.
        Debug.Log("count: " +count + ", CalLength: " + CalLength());
        LoopLinkNode<T> tempNode = head;
        string str = string.Empty;
        while (tempNode.Next != head)
        {
            str = str + tempNode.Value.ToString() + " ";
            tempNode = tempNode.Next;
        }

        str += tempNode.Value.ToString();
        Debug.Log("valuse -> : " + str);
        str = string.Empty;
        tempNode = Last;
        while (tempNode.Prev != Last)
        {
            str = str + tempNode.Value.ToString() + " ";
            tempNode = tempNode.Prev;
        }
        str += tempNode.Value.ToString();
        Debug.Log("valuse <- : " + str);


        
    }

    public void PrintEdge()
    {
        Debug.Log("count: " + count + ", CalLength: " + CalLength());
        LoopLinkNode<T> tempNode = head;
        string str = string.Empty;
        int left = 0;
        int right = 0;
        while (tempNode.Next != head)
        {
            // Each value's text is parsed as an int and split into its upper and lower 16 bits;
            // 65539 (0x00010003) prints as (1, 3).
            left =  Int32.Parse(tempNode.Value.ToString())>>16 & 0xFFFF;
            right = Int32.Parse(tempNode.Value.ToString()) & 0xFFFF; 
            str = str + "("+ left +", " + right + ") ";
            tempNode = tempNode.Next;
        }

        left = Int32.Parse(tempNode.Value.ToString()) >> 16 & 0xFFFF;
        right = Int32.Parse(tempNode.Value.ToString()) & 0xFFFF ;
        str = str + "(" + left + ", " + right + ")";
        Debug.Log("valuse -> : " + str);
        str = string.Empty;
        tempNode = Last;
        while (tempNode.Prev != Last)
        {
            left = Int32.Parse(tempNode.Value.ToString()) >> 16 & 0xFFFF;
            right = Int32.Parse(tempNode.Value.ToString()) & 0xFFFF ;
            str = str + "(" + left + ", " + right + ") "; 
            tempNode = tempNode.Prev;
        }
        left = Int32.Parse(tempNode.Value.ToString()) >> 16 & 0xFFFF;
        right = Int32.Parse(tempNode.Value.ToString()) & 0xFFFF;
        str = str + "(" + left + ", " + right + ")";
        Debug.Log("valuse <- : " + str);



    }

    #endregion
}
