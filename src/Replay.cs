/*
 * Keeps a ring buffer of 360 frames, each holding 111 bone floats and 25 animation-state ints,
 * plus a net hit per slot. setFrame writes at count and advances it, while getFrame and
 * getAnimState read relative to count. getFrame also replays any net hit stored in its slot
 * through NetSystem.setShoot. The net-hit arrays and count are static and shared by all instances,
 * and freeReplay marks every slot as having no hit.
 */
using UnityEngine;

public class Replay
{
	private const int framesPerSecond = 30;
	private const int secondsReply = 12;
	
	//frame de datos de los huesos
	float[][] frames = new float[bufferFrames][];
	
	//frame de los estados de las animaciones
	int[][] animatinStates = new int[bufferFrames][];
	
	public Replay (float[] initFrame, int[] initAnimState)
	{
		for (int i=0; i<bufferFrames; ++i) {
			frames [i] = new float[111];
			animatinStates [i] = new int[25];
			System.Array.Copy (initFrame, frames [i], 111);
			System.Array.Copy (initAnimState, animatinStates [i], 25);
			
			centerPlaneV [i] = new Vector4[2];
			magnitudeV [i] = 10;
			localV [i] = -1;
		}
	}
	
	static int bufferFrames = framesPerSecond * secondsReply;
	static Vector4[][] centerPlaneV = new Vector4[bufferFrames][];
	
	static float[] magnitudeV = new float[bufferFrames];
	static int[] localV = new int[bufferFrames];
	
	static bool cleaned = true;
	static int count = 0;

	/**
	 * Método que salva los datos de la colisión de la red con la pelota 
	 * 
	 */
	public static void setColisionNet (bool local, Vector4 center, Vector4 plane, float magnitude)
	{
		// The hit goes into the slot that setFrame will write next.
		int i = count % bufferFrames;
		
		if (local) {
			localV [i] = 1; 
		} else {
			localV [i] = 0;
		}
		
		centerPlaneV [i] [0] = center;
		centerPlaneV [i] [1] = plane;
		
		magnitudeV [i] = magnitude;
		cleaned = false;	
	}
	
	/**
	 * 
	 * Método estático que limpia los datos de flag de la red. Se llama antes de cada animación
	 * 
	 */
	public static void freeReplay ()
	{
		if (cleaned) {
			return;
		}
			
		cleaned = true;
		
		for (int i=0; i<bufferFrames; i++) {
			// A value of -1 means the slot has no hit, and getFrame then skips setShoot.
			localV [i] = -1;
		}
	}		

	/**
	 * 
	 * Método que devuelve un frame de esqueleto cronológicamente hacia atrás, en función de num
	 *  
	 */
	public float[] getFrame (int num)
	{
		// Once the buffer is full, offset 0 is the oldest frame; for example, count 100 with num
		// 300 reads slot 40.
		num = (count + num) % bufferFrames;
		
		if (localV [num] != -1) {
			NetSystem.setShoot (localV [num] == 1, centerPlaneV [num] [0], centerPlaneV [num] [1], magnitudeV [num]);
		}
		
		return frames [num];
	}
	
	public int[] getAnimState (int num)
	{
		num = (count + num) % bufferFrames;
		
		return animatinStates [num];
	}
	
	public int size ()
	{
		return bufferFrames;
	}

	/**
	 * 
	 * Método que guarda un frame de esqueleto y de animación
	 *  
	 */
	public void setFrame (float[] frame, int[] animState)
	{
		System.Array.Copy (frame, frames [count % bufferFrames], 111);
		System.Array.Copy (animState, animatinStates [count % bufferFrames], 25);
		
		count = (count + 1) % bufferFrames;
	}

}
