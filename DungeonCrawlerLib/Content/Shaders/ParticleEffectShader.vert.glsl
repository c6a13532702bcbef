// Particles that move on the CPU (ParticleVertexDefinition): the quad corner (Position.xz) is
// rotated by AdditionalInformation.y, scaled by .x and added to the particle's position (.zw).
uniform vec4 vs_uniforms_vec4[12];
uniform vec4 posFixup;

attribute vec4 vs_position;
attribute vec4 vs_color;
attribute vec4 vs_additionalInformation;

varying vec4 vColor;

// XNA's row-vector product p x M, with M's columns in r0 to r3.
vec4 transform(vec4 p, vec4 r0, vec4 r1, vec4 r2, vec4 r3)
{
	return vec4(dot(p, r0), dot(p, r1), dot(p, r2), dot(p, r3));
}

void main()
{
	float s = sin(vs_additionalInformation.y);
	float c = cos(vs_additionalInformation.y);
	vec2 corner = vs_position.xz;
	vec2 offset = vec2(corner.x * c - corner.y * s, corner.x * s + corner.y * c) * vs_additionalInformation.x;

	vec4 position = vec4(vs_additionalInformation.zw + offset, 0.0, 1.0);
	position = transform(position, vs_uniforms_vec4[0], vs_uniforms_vec4[1], vs_uniforms_vec4[2], vs_uniforms_vec4[3]);
	position = transform(position, vs_uniforms_vec4[4], vs_uniforms_vec4[5], vs_uniforms_vec4[6], vs_uniforms_vec4[7]);
	gl_Position = transform(position, vs_uniforms_vec4[8], vs_uniforms_vec4[9], vs_uniforms_vec4[10], vs_uniforms_vec4[11]);
	vColor = vs_color;

	gl_Position.y = gl_Position.y * posFixup.y;
	gl_Position.xy += posFixup.zw * gl_Position.w;
	gl_Position.z = gl_Position.z * 2.0 - gl_Position.w;
}
